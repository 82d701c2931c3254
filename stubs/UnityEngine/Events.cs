// Engine stand-in: UnityEvent with persistent listeners (from prefabs, copied by Instantiate) and runtime listeners.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    internal sealed class PersistentCall
    {
        public Object target;
        public string method;
        public string argument;
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        internal List<PersistentCall> persistentCalls = new List<PersistentCall>();
        [NonSerialized] internal List<Delegate> calls = new List<Delegate>();

        public void RemoveAllListeners() => calls.Clear();

        internal void AddPersistent(Object target, string method, string argument)
        {
            persistentCalls.Add(new PersistentCall { target = target, method = method, argument = argument });
        }

        internal void AddPersistent(UnityEventBase other) => persistentCalls.AddRange(other.persistentCalls);

        /// <summary>Persistent listeners first, with their fixed argument or the event's own, then the runtime ones.</summary>
        protected void InvokeAll(object[] args)
        {
            foreach (var p in persistentCalls.ToArray())
            {
                if (p.target == null) continue;
                MethodInfo m = p.target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                    .Where(x => x.Name == p.method && x.GetParameters().Length <= 1)
                    .OrderByDescending(x => x.GetParameters().Length == (p.argument != null || args.Length > 0 ? 1 : 0)).FirstOrDefault();
                if (m == null) throw new MissingMethodException(p.target.GetType().FullName, p.method);
                var ps = m.GetParameters();
                object[] callArgs = ps.Length == 0 ? null
                    : new[] { p.argument != null ? Prefab.Convert(p.argument, ps[0].ParameterType, null) : args.FirstOrDefault() };
                Runtime.Call(p.target, m, callArgs);
            }
            foreach (var d in calls.ToArray())
            {
                try { d.DynamicInvoke(args); }
                catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        /// <summary>
        /// Unity's UnityEvent also offers RemoveListener; here a runtime listener can only be
        /// dropped with RemoveAllListeners.
        /// </summary>
        public void AddListener(UnityAction call) => calls.Add(call);
        public void Invoke() => InvokeAll(new object[0]);
    }

    [Serializable]
    public abstract class UnityEvent<T0> : UnityEventBase
    {
        /// <summary>
        /// As on UnityEvent, there is no RemoveListener here, though Unity's generic event has one.
        /// </summary>
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void Invoke(T0 arg0) => InvokeAll(new object[] { arg0 });
    }
}
