using System.Collections.Generic;
using Game.Space;
using UnityEngine;

namespace Nebula.Test
{
    /// <summary>
    /// Developer view that lists debug lines; present only where a scene holds it.
    /// </summary>
    public class DebugView : Singleton<DebugView>
    {
        public List<string> lines { get; } = new List<string>();

        public void AddString(string line)
        {
            lines.Add(line);
            Debug.Log(line);
        }
    }
}
