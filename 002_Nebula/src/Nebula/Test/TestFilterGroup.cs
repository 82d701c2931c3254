/*
 * Enables or disables a set of child toggles to match a parent toggle, so a filter group can only
 * be changed while its parent is on. OnEnable syncs once; after that, OnParentToggleValueChanged
 * must be called whenever the parent changes.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Nebula.Test
{
    public class TestFilterGroup : MonoBehaviour
    {
        public Toggle parentToggle;
        public Toggle[] toggles;

        /// <summary>
        /// Syncs on enable so the children match a parent state that may have changed while this
        /// component was inactive.
        /// </summary>
        void OnEnable()
        {
            OnParentToggleValueChanged();
        }

        public void OnParentToggleValueChanged()
        {
            if (parentToggle.isOn)
            {
                foreach (var item in toggles)
                {
                    item.interactable = true;
                }
            }
            else
            {
                foreach (var item in toggles)
                {
                    item.interactable = false;
                }
            } 
        }
    }
}
