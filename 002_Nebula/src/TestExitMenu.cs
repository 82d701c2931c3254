/*
 * Toggles a small centered IMGUI menu with the Escape key. Its single button calls ExitMenu on the
 * MmoEngine singleton.
 */
using UnityEngine;


public class TestExitMenu : MonoBehaviour
{
    private bool show;

    void Update()
    {
        // Uses key-up, so one press flips the state exactly once.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            show = !show;
        }
    }

    void OnGUI()
    {
        if (!show)
            return;


        // Centers the 200 by 400 panel on screen. On a 1920 by 1080 screen, it starts at (860,
        // 340).
        Rect r = new Rect((Screen.width - 200) * 0.5f, (Screen.height - 400) * 0.5f, 200.0f, 400.0f);
        // Everything drawn inside the group uses coordinates relative to the panel's top-left
        // corner.
        GUI.BeginGroup(r);
        GUI.Box(new Rect(0, 0, 200, 400), string.Empty);
        if (GUI.Button(new Rect(10, 10, 180, 30), "MENU"))
        {
            Game.Space.Singleton<MmoEngine>.Get.ExitMenu();
        }
        GUI.EndGroup();
    }
}
