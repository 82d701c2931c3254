// Engine stand-in: a GameObject holds components and an active flag; its Transform places it in the hierarchy.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeFlag = true;
        internal bool isAsset;
        internal bool keepOnLoad;
        internal bool activeState;

        public GameObject(string name) : this(name, false) { }

        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (var t in components) AddComponent(t);
        }

        internal GameObject(string name, bool asset)
        {
            objectName = name;
            isAsset = asset;
            // Every object starts with a RectTransform as its first component, where Unity gives a
            // new GameObject a plain Transform; transform reads components[0], so this entry must
            // stay first.
            components.Add(new RectTransform { gameObjectRef = this });
            if (!asset)
            {
                Runtime.Register(this);
                RefreshActive();
            }
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => activeFlag;
        public bool activeInHierarchy => activeState;

        public void SetActive(bool value)
        {
            if (activeFlag == value) return;
            activeFlag = value;
            RefreshActive();
        }

        /// <summary>
        /// Sends OnEnable/Awake or OnDisable down the hierarchy when the effective active state
        /// changes; the whole hierarchy takes its new state first, so a script's message sees its
        /// children as they now are.
        /// </summary>
        internal void RefreshActive()
        {
            var changed = new List<GameObject>();
            UpdateActiveState(changed);
            foreach (var go in changed)
            {
                foreach (var c in go.components.ToArray())
                {
                    if (go.activeState) Runtime.Activate(c); else Runtime.Deactivate(c);
                }
            }
        }

        private void UpdateActiveState(List<GameObject> changed)
        {
            Transform p = transform.parent;
            bool now = !destroyed && !isAsset && activeFlag && (p == null || p.gameObject.activeState);
            if (now == activeState) return;
            activeState = now;
            changed.Add(this);
            foreach (var child in transform.children.ToArray()) child.gameObject.UpdateActiveState(changed);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform) || type == typeof(RectTransform)) return transform;
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(r.type) == null) AddComponent(r.type);
            }
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObjectRef = this;
            components.Add(c);
            if (activeState) Runtime.Activate(c);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
        public T[] GetComponents<T>() => GetComponents(typeof(T)).Cast<T>().ToArray();
        public Component[] GetComponents(Type type) => components.Where(c => type.IsInstanceOfType(c) && !c.destroyed).ToArray();

        public T GetComponentInChildren<T>(bool includeInactive = false) => (T)(object)GetComponentInChildren(typeof(T), includeInactive);

        public Component GetComponentInChildren(Type type, bool includeInactive = false)
        {
            return GetComponentsInChildren(type, includeInactive).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();

        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            var found = new List<Component>();
            CollectInChildren(this, type, includeInactive, found);
            return found.ToArray();
        }

        private static void CollectInChildren(GameObject go, Type type, bool includeInactive, List<Component> found)
        {
            if (!includeInactive && !go.activeInHierarchy && !go.isAsset) return;
            if (go.isAsset && !includeInactive && !go.activeFlag) return;
            found.AddRange(go.GetComponents(type));
            foreach (var child in go.transform.children) CollectInChildren(child.gameObject, type, includeInactive, found);
        }

        public T GetComponentInParent<T>() => (T)(object)GetComponentInParent(typeof(T));

        public Component GetComponentInParent(Type type)
        {
            // No active check is made, so inactive objects in the chain are searched too, whereas
            // Unity's GetComponentInParent skips components on inactive GameObjects unless told to
            // include them.
            for (Transform t = transform; t != null; t = t.parent)
            {
                var c = t.gameObject.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }

        /// <summary>Finds an active object by name, or by a path of names from a root object.</summary>
        public static GameObject Find(string name)
        {
            foreach (var go in Runtime.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (name.Contains("/"))
                {
                    if (go.transform.parent == null)
                    {
                        string path = name.TrimStart('/');
                        int slash = path.IndexOf('/');
                        if (go.name == path.Substring(0, slash))
                        {
                            var t = go.transform.Find(path.Substring(slash + 1));
                            if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                        }
                    }
                }
                else if (go.name == name)
                {
                    return go;
                }
            }
            return null;
        }
    }
}
