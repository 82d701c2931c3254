using System.Collections.Generic;
using Game.Space;
using Nebula.Mmo.Games;
using UnityEngine;

namespace Nebula.Test
{
    /// <summary>
    /// Developer view that lists debug lines; present only where a scene holds it. Its buttons call
    /// the login server's credit methods for the logged user, whose replies come back as lines.
    /// </summary>
    public class DebugView : Singleton<DebugView>
    {
        /// <summary>The credits the AddNebulaCredits button asks the server to add.</summary>
        public int addCredits = 100;

        public List<string> lines { get; } = new List<string>();

        public void AddString(string line)
        {
            lines.Add(line);
            Debug.Log(line);
        }

        void OnGUI()
        {
            string gameRef = MmoEngine.Get.LoginGame.GameRefId;
            if (GUI.Button(new Rect(10, 10, 200, 30), "GetNebulaCredits"))
            {
                LoginGame.Operations.InvokeMethod("GetNebulaCredits", gameRef);
            }
            if (GUI.Button(new Rect(10, 50, 200, 30), "AddNebulaCredits"))
            {
                LoginGame.Operations.InvokeMethod("AddNebulaCredits", gameRef, addCredits);
            }
            for (int i = 0; i < lines.Count; i++)
            {
                GUI.Label(new Rect(220, 10 + i * 20, 600, 20), lines[i]);
            }
        }
    }
}
