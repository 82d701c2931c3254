// Engine stand-in: the event system keeps the selected object and hands pointer events to their handlers.
// Nothing is rendered, so raycasts find nothing; the host's Click (Host.cs) is how a pointer reaches the UI.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public interface ISelectHandler { void OnSelect(BaseEventData eventData); }
    public interface IDeselectHandler { void OnDeselect(BaseEventData eventData); }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public Vector2 position { get; set; }
        public InputButton button { get; set; }
    }

    public struct RaycastResult
    {
        public GameObject gameObject { get; set; }
    }

    public class EventSystem : MonoBehaviour
    {
        private static readonly List<EventSystem> systems = new List<EventSystem>();
        private static EventSystem detached;
        [NonSerialized] private GameObject selected;

        /// <summary>The first enabled event system of the scene; when the scene has none, one that belongs to no object.</summary>
        public static EventSystem current
        {
            get { return systems.Count > 0 ? systems[0] : detached ?? (detached = new EventSystem()); }
            set { systems.Remove(value); systems.Insert(0, value); }
        }

        public GameObject currentSelectedGameObject => selected;
        public bool alreadySelecting { get; private set; }

        private void OnEnable() { if (!systems.Contains(this)) systems.Add(this); }
        private void OnDisable() => systems.Remove(this);

        public void SetSelectedGameObject(GameObject selected) => SetSelectedGameObject(selected, new BaseEventData(this));

        /// <summary>Sends OnDeselect to the old selection and OnSelect to the new one.</summary>
        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
        {
            if (alreadySelecting) { Debug.LogError("Attempting to select " + selected + " while already selecting an object."); return; }
            alreadySelecting = true;
            try
            {
                if (selected == this.selected) return;
                ExecuteEvents.Execute<IDeselectHandler>(this.selected, h => h.OnDeselect(pointer));
                this.selected = selected;
                ExecuteEvents.Execute<ISelectHandler>(selected, h => h.OnSelect(pointer));
            }
            finally { alreadySelecting = false; }
        }

        /// <summary>Nothing is drawn, so no graphic is under any point: the list is cleared and stays empty.</summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults) => raycastResults.Clear();

        internal static void ResetAll()
        {
            systems.Clear();
            detached = null;
        }
    }

    /// <summary>Sends an event to the handlers on an object, as the engine's ExecuteEvents does.</summary>
    internal static class ExecuteEvents
    {
        private static bool Receives<T>(Component c) => c is T && !c.destroyed && (!(c is Behaviour b) || b.isActiveAndEnabled);

        internal static bool Execute<T>(GameObject target, Action<T> send)
        {
            if (target == null) return false;
            var handlers = target.components.Where(Receives<T>).ToArray();
            foreach (var h in handlers)
            {
                try { send((T)(object)h); }
                catch (Exception e) { Debug.LogException(e); }
            }
            return handlers.Length > 0;
        }

        /// <summary>The object itself or its nearest parent that has an active handler.</summary>
        internal static GameObject GetEventHandler<T>(GameObject target)
        {
            for (Transform t = target == null ? null : target.transform; t != null; t = t.parent)
            {
                if (t.gameObject.components.Any(Receives<T>)) return t.gameObject;
            }
            return null;
        }

        internal static GameObject ExecuteHierarchy<T>(GameObject target, Action<T> send)
        {
            GameObject handler = GetEventHandler<T>(target);
            Execute(handler, send);
            return handler;
        }
    }

    /// <summary>Runs the callbacks its entries list for each event it receives.</summary>
    public class EventTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler, ISelectHandler, IDeselectHandler
    {
        [Serializable] public class TriggerEvent : UnityEvent<BaseEventData> { }

        [Serializable]
        public class Entry
        {
            public EventTriggerType eventID = EventTriggerType.PointerClick;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers = new List<Entry>();

        private void Run(EventTriggerType id, BaseEventData data)
        {
            foreach (var e in triggers.ToArray())
            {
                if (e.eventID == id) e.callback?.Invoke(data);
            }
        }

        public virtual void OnPointerDown(PointerEventData eventData) => Run(EventTriggerType.PointerDown, eventData);
        public virtual void OnPointerUp(PointerEventData eventData) => Run(EventTriggerType.PointerUp, eventData);
        public virtual void OnPointerClick(PointerEventData eventData) => Run(EventTriggerType.PointerClick, eventData);
        public virtual void OnSelect(BaseEventData eventData) => Run(EventTriggerType.Select, eventData);
        public virtual void OnDeselect(BaseEventData eventData) => Run(EventTriggerType.Deselect, eventData);
    }

    public enum EventTriggerType { PointerDown = 2, PointerUp, PointerClick, Select = 9, Deselect }
}
