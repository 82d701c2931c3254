// The engine stand-in's own host API (not part of the engine): what the player does around the game's
// scripts. Only example/ and tests/ call it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>Runs one frame: Start, Update, coroutines, Invoke, LateUpdate, end of frame, destroys, a pending scene load.</summary>
        public static void Frame(float deltaTime = 1f / 60f) => Runtime.Frame(deltaTime);

        /// <summary>Runs frames for the given number of seconds.</summary>
        public static void Run(float seconds, float deltaTime = 1f / 60f)
        {
            for (float t = 0f; t < seconds - 1e-4f; t += deltaTime) Frame(deltaTime);
        }

        /// <summary>Registers the builder that creates a scene's root objects; the registration order gives the level index.</summary>
        public static void RegisterScene(string name, Action builder)
        {
            Runtime.scenes.RemoveAll(s => s.Key == name);
            Runtime.scenes.Add(new KeyValuePair<string, Action>(name, builder));
        }

        /// <summary>Loads a scene now, outside a frame (the first scene).</summary>
        public static void LoadScene(string name)
        {
            Runtime.pendingScene = name;
            Runtime.LoadScene();
        }

        public static void PressKey(KeyCode key) => Input.Press(key);
        public static void ReleaseKey(KeyCode key) => Input.Release(key);

        /// <summary>Presses and releases a key over two frames, as a short key stroke does.</summary>
        public static void TapKey(KeyCode key)
        {
            Input.Press(key);
            Frame();
            Input.Release(key);
            Frame();
        }

        public static void MoveMouse(Vector3 position) => Input.mousePosition = position;

        public static bool QuitRequested => Application.quitRequested;
        public static IReadOnlyList<string> OpenedUrls => Application.openedUrls;
        public static NetworkReachability Reachability { get => Application.internetReachability; set => Application.internetReachability = value; }

        /// <summary>Destroys every object and clears time, input, scenes and the quit flag, for a fresh start in the same process.</summary>
        public static void Reset()
        {
            Runtime.Reset();
            Time.Reset();
            Input.Reset();
            Application.quitRequested = false;
            Application.openedUrls.Clear();
            Application.loadedLevelName = "";
            Application.loadedLevel = -1;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        }
    }
}
