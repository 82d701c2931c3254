/*
 * Loads the game GUI skin from Resources at start, makes it the global IMGUI skin and keeps its
 * button style in a serializable settings object next to four layout rectangles.
 */
using Game.Space;
using Nebula.Mmo.Games;
using UnityEngine;

namespace Nebula.Test
{
	public class UpdateShipModel : MonoBehaviour
	{
		[System.Serializable]
		public class MyUI
		{
			public GUIStyle style;

			public Rect group;

			public Rect DT;

			public Rect EQ;

			public Rect RE;
		}

		public MyUI ui;

		private void Start()
		{
			ui.style = (GUI.skin = UnityEngine.Resources.Load("UI/Skins/game") as GUISkin).button;
		}

		private void OnGUI()
		{
		}
	}
}
