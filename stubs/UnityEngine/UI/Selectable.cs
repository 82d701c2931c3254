// Engine stand-in: the UI widgets hold their values and raise their events; nothing is drawn.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Selectable : MonoBehaviour, IPointerDownHandler, ISelectHandler, IDeselectHandler
    {
        public bool interactable = true;
        public Graphic targetGraphic;

        /// <summary>The target graphic as an Image; when none was set, the Graphic on the same object (as the editor sets it).</summary>
        public Image image
        {
            get { if (targetGraphic == null && gameObject != null) targetGraphic = GetComponent<Graphic>(); return targetGraphic as Image; }
            set { targetGraphic = value; }
        }

        /// <summary>Interactable, and no parent CanvasGroup forbids it.</summary>
        public virtual bool IsInteractable()
        {
            if (!interactable) return false;
            for (Transform t = transform; t != null; t = t.parent)
            {
                foreach (var g in t.gameObject.GetComponents<CanvasGroup>())
                {
                    if (g.enabled && !g.interactable) return false;
                    if (g.enabled && g.ignoreParentGroups) return true;
                }
            }
            return true;
        }

        public virtual void Select()
        {
            if (EventSystem.current != null && !EventSystem.current.alreadySelecting) EventSystem.current.SetSelectedGameObject(gameObject);
        }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left && IsInteractable()) Select();
        }

        public virtual void OnSelect(BaseEventData eventData) { }
        public virtual void OnDeselect(BaseEventData eventData) { }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        /// <summary>A left click on an active, interactable button runs onClick.</summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left && isActiveAndEnabled && IsInteractable()) onClick.Invoke();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }

        public ToggleEvent onValueChanged = new ToggleEvent();
        private bool isOnValue;
        private ToggleGroup groupValue;

        /// <summary>Setting a new value raises onValueChanged. Turning on a toggle of a group turns the group's others off;
        /// the last one on stays on unless the group allows switching off.</summary>
        public bool isOn
        {
            get { return isOnValue; }
            set
            {
                if (isOnValue == value) return;
                isOnValue = value;
                if (groupValue != null && isActiveAndEnabled)
                {
                    if (value || (!groupValue.AnyTogglesOn() && !groupValue.allowSwitchOff))
                    {
                        isOnValue = true;
                        groupValue.NotifyToggleOn(this);
                        if (!value) return;
                    }
                }
                onValueChanged.Invoke(isOnValue);
            }
        }

        /// <summary>An active toggle belongs to its group's list; joining while on turns the group's others off.</summary>
        public ToggleGroup group
        {
            get { return groupValue; }
            set { SetGroup(value, true); }
        }

        private void SetGroup(ToggleGroup newGroup, bool setField)
        {
            if (groupValue != null) groupValue.UnregisterToggle(this);
            if (setField) groupValue = newGroup;
            if (newGroup != null && isActiveAndEnabled)
            {
                newGroup.RegisterToggle(this);
                if (isOnValue) newGroup.NotifyToggleOn(this);
            }
        }

        private void OnEnable() => SetGroup(groupValue, false);
        private void OnDisable() => SetGroup(null, false);

        /// <summary>A left click on an active, interactable toggle flips isOn.</summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left && isActiveAndEnabled && IsInteractable()) isOn = !isOn;
        }
    }

    public class CanvasScaler : MonoBehaviour { }

    public class ScrollRect : MonoBehaviour
    {
        public float verticalNormalizedPosition = 1f;
    }
}
