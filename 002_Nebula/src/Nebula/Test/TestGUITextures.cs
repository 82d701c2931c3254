/*
 * Draws one GUI box with the skin style "box_1" at an inspector-set rectangle, wrapped in the
 * Utils matrix save and restore calls.
 */
using UnityEngine;
using Nebula.UI;

namespace Nebula.Test
{
    public class TestGUITextures : MonoBehaviour
    {
        public GUISkin skin;
        GUIStyle boxStyle;

        public float x, y, width, height;

        void Start()
        {
            // The style is looked up once here, so OnGUI depends on Start having run and on the
            // skin containing this style.
            boxStyle = skin.GetStyle("box_1");
        }

        void OnGUI()
        {
            Utils.SaveMatrix();
            GUI.Box(new Rect(x, y, width, height), string.Empty, boxStyle);
            Utils.RestoreMatrix();
        }
    }
}
