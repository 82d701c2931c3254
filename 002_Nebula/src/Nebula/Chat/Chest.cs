using UnityEngine;

namespace Nebula.Chat
{
    /// <summary>
    /// The view of a chest: its child objects (the chest model) show only while it holds items, and
    /// it has its on-screen interface while it can be opened.
    /// </summary>
    public class Chest : BaseSpaceObject
    {
        public bool ChildrensActive { get; private set; } = true;

        /// <summary>True while the chest's interface is shown.</summary>
        public bool HasUI { get; private set; }

        public void ActivateChildrens()
        {
            SetChildrensActive(true);
        }

        public void DeactivateChildrens()
        {
            SetChildrensActive(false);
        }

        public void CreateUI()
        {
            HasUI = true;
        }

        public void DestroyUI()
        {
            HasUI = false;
        }

        private void SetChildrensActive(bool active)
        {
            ChildrensActive = active;
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.SetActive(active);
            }
        }
    }
}
