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
    /// Escape typed in the console reaches the game as the Escape key.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            int frames = -1;
            int at = Array.IndexOf(args, "--frames");
            if (at >= 0 && at + 1 < args.Length) frames = int.Parse(args[at + 1]);

            Servers.Start();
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

        private static void ReadKeys()
        {
            Host.ReleaseKey(KeyCode.Escape);
            if (Console.IsInputRedirected || !Console.KeyAvailable) return;
            if (Console.ReadKey(true).Key == ConsoleKey.Escape) Host.PressKey(KeyCode.Escape);
        }
    }
}
