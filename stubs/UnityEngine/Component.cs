// Engine stand-in: components, behaviours with their enabled flag, and MonoBehaviour with coroutines and Invoke.
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized] internal GameObject gameObjectRef;
        [NonSerialized] internal bool awoken;
        [NonSerialized] internal bool started;
        [NonSerialized] internal bool enabledState;

        public GameObject gameObject => gameObjectRef;
        public Transform transform => gameObjectRef?.transform;

        public T GetComponent<T>() => gameObjectRef.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObjectRef.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObjectRef.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => gameObjectRef.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        private bool enabledFlag = true;

        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag == value) return;
                enabledFlag = value;
                if (gameObjectRef != null && gameObjectRef.activeInHierarchy)
                {
                    if (value) Runtime.Activate(this); else Runtime.Deactivate(this);
                }
            }
        }

        public bool isActiveAndEnabled => enabledFlag && gameObjectRef != null && gameObjectRef.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) => Debug.Log(message);

        public Coroutine StartCoroutine(IEnumerator routine) => Runtime.StartCoroutine(this, routine);

        /// <summary>Stops the coroutines started by that name. The stand-in starts none by name, and one started from an
        /// IEnumerator does not stop by name (as in the engine), so nothing stops.</summary>
        public void StopCoroutine(string methodName) { }

        public void StopAllCoroutines() => Runtime.StopCoroutines(this);

        public void Invoke(string methodName, float time) => Runtime.AddInvoke(this, methodName, time);
    }
}
