// The engine stand-in's own host API (not part of the engine): what the player does around the game's
// scripts. Only example/ and tests/ call it.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>Runs one frame: Start, Update, coroutines, Invoke, LateUpdate, end of frame, destroys, a pending scene load.</summary>
        public static void Frame(float deltaTime = 1f / 60f) => Runtime.Frame(deltaTime);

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
        /// <summary>Moves the mouse to the screen position, and sets an input axis (e.g. "Mouse ScrollWheel") until set again.</summary>
        public static void MoveMouse(Vector3 position) => Input.mousePosition = position;
        public static void SetAxis(string axis, float value) => Input.axes[axis] = value;

        /// <summary>Presses and releases a key over two frames, as a short key stroke does.</summary>
        public static void TapKey(KeyCode key)
        {
            Input.Press(key);
            Frame();
            Input.Release(key);
            Frame();
        }

        /// <summary>Touches the screen at a point (pixels, origin bottom-left) and lifts the finger, over two frames, as a tap does.</summary>
        public static void Tap(Vector2 position)
        {
            Input.touchList.Add(new Touch { fingerId = 0, position = position, phase = TouchPhase.Began });
            Frame();
            Input.touchList[0] = new Touch { fingerId = 0, position = position, phase = TouchPhase.Ended };
            Frame();
        }

        /// <summary>Clicks an active object with the left button, as the engine's input module does: the press selects
        /// (or clears the selection), pointer-down and -up go to their handlers, then the click goes to the
        /// IPointerClickHandler components of the object or of its nearest parent that has one (a Button that is active
        /// and interactable runs onClick, a Toggle flips isOn, an InputField takes focus). Returns whether a click handler got it.</summary>
        public static bool Click(GameObject target)
        {
            if (target == null || !target.activeInHierarchy) return false;
            EventSystem es = EventSystem.current;
            var data = new PointerEventData(es) { button = PointerEventData.InputButton.Left, position = target.transform.position };
            if (ExecuteEvents.GetEventHandler<ISelectHandler>(target) != es.currentSelectedGameObject) es.SetSelectedGameObject(null, data);
            GameObject clickHandler = ExecuteEvents.GetEventHandler<IPointerClickHandler>(target);
            GameObject pressed = ExecuteEvents.ExecuteHierarchy<IPointerDownHandler>(target, h => h.OnPointerDown(data)) ?? clickHandler;
            ExecuteEvents.Execute<IPointerUpHandler>(pressed, h => h.OnPointerUp(data));
            if (pressed == null || pressed != clickHandler) return false;
            ExecuteEvents.Execute<IPointerClickHandler>(pressed, h => h.OnPointerClick(data));
            return true;
        }

        /// <summary>Types text for the next frame (Input.inputString; '\b' deletes a character): the focused InputField takes it.</summary>
        public static void Type(string text) => Input.inputString += text;

        /// <summary>Selects the next (back: the previous) active interactable Selectable in hierarchy order, cycling, as keyboard navigation does.</summary>
        public static void Navigate(bool back = false)
        {
            var all = Runtime.SceneObjects().Where(o => o.transform.parent == null)
                .SelectMany(o => o.GetComponentsInChildren<Selectable>()).Where(s => s.isActiveAndEnabled && s.IsInteractable()).ToList();
            if (all.Count == 0) return;
            int at = all.FindIndex(s => s.gameObject == EventSystem.current.currentSelectedGameObject);
            all[at < 0 ? (back ? all.Count - 1 : 0) : (at + (back ? all.Count - 1 : 1)) % all.Count].Select();
        }

        /// <summary>Submits the selected object, as Enter does: a click on it (a Button runs onClick, a Toggle flips, an InputField takes focus).</summary>
        public static bool Submit() => Click(EventSystem.current.currentSelectedGameObject);

        /// <summary>Presses the OnGUI button of that label in the next frame's GUI pass and runs the frame; returns whether a button of the label was drawn.</summary>
        public static bool PressButton(string label)
        {
            GUI.pressedLabel = label;
            Frame();
            return GUI.pressTaken;
        }

        /// <summary>The controls of the last OnGUI pass (kind such as "Label" or "Button", position, text).</summary>
        public static IReadOnlyList<(string kind, Rect position, string text)> Drawn => GUI.drawn;

        /// <summary>Two objects' colliders start (Meet) or stop (Part) touching: OnTriggerEnter/OnTriggerExit go to both, each with the other's collider.</summary>
        public static void Meet(GameObject a, GameObject b) => Runtime.Trigger("OnTriggerEnter", a, b);
        public static void Part(GameObject a, GameObject b) => Runtime.Trigger("OnTriggerExit", a, b);

        public static bool QuitRequested => Application.quitRequested;
        public static IReadOnlyList<string> OpenedUrls => Application.openedUrls;
        /// <summary>The analytics custom events sent so far (name and data), oldest first.</summary>
        public static IReadOnlyList<KeyValuePair<string, IDictionary<string, object>>> AnalyticsEvents => Analytics.Analytics.events;
        public static NetworkReachability Reachability { get => Application.internetReachability; set => Application.internetReachability = value; }

        /// <summary>Destroys every object and clears time, input, scenes and the quit flag, for a fresh start in the same process.</summary>
        public static void Reset()
        {
            Runtime.Reset();
            EventSystem.ResetAll();
            Time.Reset();
            Input.Reset();
            GUI.Reset();
            Application.quitRequested = false;
            Application.openedUrls.Clear();
            Analytics.Analytics.events.Clear();
            Application.loadedLevelName = "";
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Screen.orientation = ScreenOrientation.LandscapeLeft;
        }
    }
}
