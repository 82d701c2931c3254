// Engine stand-in: ToggleGroup keeps the active toggles whose group it is, and keeps at most one of them on.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI
{
    public class ToggleGroup : MonoBehaviour
    {
        public bool allowSwitchOff;
        [NonSerialized] private readonly List<Toggle> toggles = new List<Toggle>();

        internal void RegisterToggle(Toggle toggle) { if (!toggles.Contains(toggle)) toggles.Add(toggle); }
        internal void UnregisterToggle(Toggle toggle) => toggles.Remove(toggle);

        /// <summary>Turns off every other toggle of the group (each raises its onValueChanged).</summary>
        public void NotifyToggleOn(Toggle toggle)
        {
            foreach (var t in toggles.ToArray())
            {
                if (t != toggle) t.isOn = false;
            }
        }

        public bool AnyTogglesOn() => toggles.Any(t => t.isOn);
    }
}
