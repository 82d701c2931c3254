// Engine stand-in: the player loop. It keeps the scene's objects, sends the messages (FixedUpdate as
// many times as fixed steps fit in the frame, before Update), runs coroutines and
// invokes, destroys objects at the end of the frame and loads the scenes that the host registered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Runtime
    {
        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        private static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        internal static string pendingScene;
        internal static AsyncOperation pendingOperation;

        private sealed class InvokeEntry
        {
            public MonoBehaviour target;
            public string method;
            public float due;
        }

        internal static void Register(GameObject go) => objects.Add(go);
        internal static IEnumerable<GameObject> SceneObjects() => objects.Where(o => !o.destroyed).ToArray();

        internal static void Reparented(GameObject go)
        {
            if (!go.isAsset) go.RefreshActive();
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1)
                    .OrderBy(m => m.GetParameters().Length).FirstOrDefault();
                if (found != null) break;
            }
            methods[(type, name)] = found;
            return found;
        }

        /// <summary>Calls a message; an exception is logged and the loop goes on, as in the engine.</summary>
        internal static object Call(object target, MethodInfo m, object[] args)
        {
            try
            {
                if (args == null && m.GetParameters().Length == 1) args = new object[] { null };
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        internal static void Send(Component c, string message, params object[] args)
        {
            if (!(c is MonoBehaviour) || c.destroyed) return;
            var m = FindMethod(c.GetType(), message);
            if (m == null) return;
            object result = Call(c, m, m.GetParameters().Length == 0 ? null : args);
            if (result is IEnumerator routine) StartCoroutine((MonoBehaviour)c, routine);
        }

        internal static void Activate(Component c)
        {
            if (c.destroyed) return;
            if (!c.awoken)
            {
                c.awoken = true;
                Send(c, "Awake");
                if (!c.gameObject.activeInHierarchy) return;
            }
            if (!c.enabledState && (!(c is Behaviour b) || b.enabled))
            {
                c.enabledState = true;
                Send(c, "OnEnable");
            }
        }

        internal static void Deactivate(Component c)
        {
            if (!c.enabledState) return;
            c.enabledState = false;
            Send(c, "OnDisable");
            if (c is MonoBehaviour mb && !mb.gameObject.activeInHierarchy) StopCoroutines(mb);
        }

        // ---- frame ----

        internal static void Frame(float deltaTime)
        {
            Time.Advance(deltaTime);
            StartPending();
            var fixedOnes = Live().Where(c => FindMethod(c.GetType(), "FixedUpdate") != null).ToArray();
            while (Time.FixedStep())
            {
                foreach (var c in fixedOnes) if (c.enabledState && !c.destroyed) Send(c, "FixedUpdate");
            }
            foreach (var c in Live()) Send(c, "Update");
            StartPending();
            Resume(Coroutine.Wait.Frame);
            RunInvokes();
            foreach (var c in Live()) Send(c, "LateUpdate");
            GUI.BeginPass();
            foreach (var c in Live()) Send(c, "OnGUI");
            GUI.pressedLabel = null;
            Resume(Coroutine.Wait.EndOfFrame);
            RunDestroys();
            if (pendingScene != null) LoadScene();
            Input.EndFrame();
        }

        private static IEnumerable<Component> Live() => objects.ToArray().SelectMany(o => o.components.ToArray()).Where(c => c.enabledState && c.started && !c.destroyed);

        private static void StartPending()
        {
            foreach (var c in objects.ToArray().SelectMany(o => o.components.ToArray()).Where(c => c.enabledState && !c.started && !c.destroyed))
            {
                c.started = true;
                Send(c, "Start");
            }
        }

        /// <summary>Two objects with colliders meet or part: each one's scripts get the message with the other's collider.</summary>
        internal static void Trigger(string message, GameObject a, GameObject b)
        {
            // Only a collider on each object is checked here. Unity also needs a Rigidbody on at
            // least one of the two before it sends trigger or collision messages.
            Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
            if (ca == null || cb == null) return;
            foreach (var c in a.components.ToArray()) Send(c, message, cb);
            foreach (var c in b.components.ToArray()) Send(c, message, ca);
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine(owner, routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var co in coroutines.Where(c => c.owner == (object)owner).ToArray()) Finish(co);
        }

        private static void Finish(Coroutine co)
        {
            co.done = true;
            coroutines.Remove(co);
        }

        private static void Resume(Coroutine.Wait phase)
        {
            foreach (var co in coroutines.ToArray())
            {
                if (co.done || co.owner.destroyed) { Finish(co); continue; }
                if (co.Ready(phase)) Step(co);
            }
        }

        /// <summary>Runs the coroutine to its next yield, going into nested enumerators.</summary>
        private static void Step(Coroutine co)
        {
            while (true)
            {
                IEnumerator top = co.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(co);
                    return;
                }
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { Finish(co); return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.SetWait(y);
                return;
            }
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour target, string method, float time)
        {
            invokes.Add(new InvokeEntry { target = target, method = method, due = Time.time + time });
        }

        private static void RunInvokes()
        {
            foreach (var i in invokes.ToArray())
            {
                if (i.target.destroyed) { invokes.Remove(i); continue; }
                if (Time.time < i.due) continue;
                invokes.Remove(i);
                var m = FindMethod(i.target.GetType(), i.method);
                if (m != null && i.target.gameObject.activeInHierarchy) Call(i.target, m, null);
            }
        }

        // ---- destroy ----

        internal static void ScheduleDestroy(Object obj, float delay) => destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));

        private static void RunDestroys()
        {
            foreach (var d in destroys.ToArray())
            {
                if (d.Value > Time.time) continue;
                destroys.Remove(d);
                DestroyNow(d.Key);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            // A Transform matches none of the branches below, so destroying one does nothing here
            // and logs nothing. Unity refuses it with an error.
            if (obj is GameObject go)
            {
                if (go.isAsset) return;
                go.transform.parentRef?.children.Remove(go.transform);
                go.transform.parentRef = null;
                DestroyTree(go);
            }
            else if (obj is Component c && !(obj is Transform))
            {
                Deactivate(c);
                if (c.awoken) Send(c, "OnDestroy");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else if (!(obj is Component))
            {
                obj.destroyed = true;
            }
        }

        private static void DestroyTree(GameObject go)
        {
            go.activeFlag = false;
            go.RefreshActive();
            foreach (var child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
            foreach (var c in go.components.ToArray())
            {
                if (c.awoken) Send(c, "OnDestroy");
                c.destroyed = true;
            }
            go.destroyed = true;
            objects.Remove(go);
            coroutines.RemoveAll(co => co.owner.gameObject == (object)go);
            invokes.RemoveAll(i => i.target.gameObject == (object)go);
        }

        // ---- scenes ----

        /// <summary>Destroys what is not kept across loads, runs the host's builder for the scene and sends OnLevelWasLoaded.</summary>
        internal static void LoadScene()
        {
            string name = pendingScene;
            pendingScene = null;
            // The current objects are destroyed before the builder is looked up. So an
            // unregistered name leaves an empty scene, and OnLevelWasLoaded gets -1. Unity instead
            // logs an error and keeps the current scene when the name is unknown.
            foreach (var go in objects.Where(o => o.transform.parent == null && !o.keepOnLoad).ToArray()) DestroyNow(go);
            int index = scenes.FindIndex(s => s.Key == name);
            Application.loadedLevelName = name;
            if (index >= 0) scenes[index].Value();
            else Debug.LogError("Scene '" + name + "' couldn't be loaded: the host registered no builder for it");
            // What the scene's objects destroyed in their Awake is gone at the end of the loading frame, before their Start.
            RunDestroys();
            if (pendingOperation != null) { pendingOperation.isDone = true; pendingOperation = null; }
            // The index passed is the scene's place in the host's registration list, where Unity
            // passes the build index.
            foreach (var c in objects.ToArray().SelectMany(o => o.components.ToArray()).Where(c => c.enabledState)) Send(c, "OnLevelWasLoaded", index);
        }

        internal static void Reset()
        {
            foreach (var go in objects.Where(o => o.transform.parent == null).ToArray()) DestroyNow(go);
            objects.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroys.Clear();
            scenes.Clear();
            pendingScene = null;
            pendingOperation = null;
        }
    }
}
