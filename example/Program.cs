using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Nebula.Example
{
    /// <summary>
    /// The start: does what the engine's player does around the game's scripts. It registers the scenes,
    /// loads the launcher and runs frames in real time until Application.Quit() or --frames N.
    /// Keys typed in the console reach the game as those keys (Escape, 1 to 6, W, S, M) and as typed text; Tab,
    /// Shift+Tab and the arrows move the selection, Enter submits it, as the engine's input module does.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            int frames = -1;
            int at = Array.IndexOf(args, "--frames");
            if (at >= 0 && at + 1 < args.Length) frames = int.Parse(args[at + 1]);

            Servers.Start();
            Servers.AddPlanetsAndStores();
            Web.Start();
            Scenes.Register();
            Host.LoadScene(Scenes.Launcher);

            const float step = 1f / 60f;
            var clock = Stopwatch.StartNew();
            for (int frame = 0; frames < 0 || frame < frames; frame++)
            {
                ReadKeys();
                Host.Frame(step);
                ShowScreen();
                if (Host.QuitRequested) break;
                int wait = (int)((frame + 1) * step * 1000 - clock.ElapsedMilliseconds);
                if (wait > 0) Thread.Sleep(wait);
            }
            return 0;
        }

        private static string shown = "";

        /// <summary>Prints the visible texts when they change; the selected object's text (or name, and an input field's text) is marked >so<.</summary>
        private static void ShowScreen()
        {
            GameObject selected = EventSystem.current.currentSelectedGameObject;
            var texts = UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.isActiveAndEnabled && t.text.Length > 0);
            bool marked = selected == null || !selected.activeInHierarchy || texts.Any(t => Under(t, selected));
            string screen = string.Join(" | ", texts.Select(t => Under(t, selected) ? ">" + t.text + "<" : t.text)) + (marked ? "" : " | >" + selected.name + (selected.GetComponent<InputField>() is InputField field ? ": " + field.text : "") + "<");
            if (screen == shown) return;
            shown = screen;
            Console.WriteLine("[screen] " + screen);
        }

        private static bool Under(Text t, GameObject o)
        {
            for (Transform p = t.transform; o != null && p != null; p = p.parent) if (p.gameObject == o) return true;
            return false;
        }

        private static KeyCode? pressed;

        /// <summary>A key typed in the console is pressed for one frame: Escape, the digits 1 to 6 and the letters the game knows.
        /// A printable character is also typed, Backspace deletes one; Tab, Shift+Tab and the arrows navigate, Enter submits.</summary>
        private static void ReadKeys()
        {
            if (pressed.HasValue) Host.ReleaseKey(pressed.Value);
            pressed = null;
            if (Console.IsInputRedirected || !Console.KeyAvailable) return;
            ConsoleKeyInfo info = Console.ReadKey(true);
            ConsoleKey key = info.Key;
            if (!char.IsControl(info.KeyChar)) Host.Type(info.KeyChar.ToString());
            if (key == ConsoleKey.Backspace) Host.Type("\b");
            if (key == ConsoleKey.Tab || key == ConsoleKey.UpArrow || key == ConsoleKey.DownArrow || key == ConsoleKey.LeftArrow || key == ConsoleKey.RightArrow)
                Host.Navigate(key == ConsoleKey.UpArrow || key == ConsoleKey.LeftArrow || (info.Modifiers & ConsoleModifiers.Shift) != 0);
            if (key == ConsoleKey.Enter) Host.Submit();
            if (key >= ConsoleKey.D1 && key <= ConsoleKey.D6) pressed = KeyCode.Alpha1 + (key - ConsoleKey.D1);
            else if (Enum.TryParse(key.ToString(), out KeyCode code)) pressed = code;
            if (pressed.HasValue) Host.PressKey(pressed.Value);
        }
    }
}
