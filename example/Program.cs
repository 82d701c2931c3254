using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

namespace Nebula.Example
{
    /// <summary>
    /// The start: does what the engine's player does around the game's scripts. It registers the scenes,
    /// loads the launcher and runs frames in real time until Application.Quit() or --frames N.
    /// Keys typed in the console (Escape, 1 to 6, W, S, M) reach the game as those keys.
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

        private static void ShowScreen()
        {
            string screen = string.Join(" | ", UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.isActiveAndEnabled && t.text.Length > 0).Select(t => t.text));
            if (screen == shown) return;
            shown = screen;
            Console.WriteLine("[screen] " + screen);
        }

        private static KeyCode? pressed;

        /// <summary>A key typed in the console is pressed for one frame: Escape, the digits 1 to 6 and the letters the game knows.</summary>
        private static void ReadKeys()
        {
            if (pressed.HasValue) Host.ReleaseKey(pressed.Value);
            pressed = null;
            if (Console.IsInputRedirected || !Console.KeyAvailable) return;
            ConsoleKey key = Console.ReadKey(true).Key;
            if (key >= ConsoleKey.D1 && key <= ConsoleKey.D6) pressed = KeyCode.Alpha1 + (key - ConsoleKey.D1);
            else if (Enum.TryParse(key.ToString(), out KeyCode code)) pressed = code;
            if (pressed.HasValue) Host.PressKey(pressed.Value);
        }
    }
}
