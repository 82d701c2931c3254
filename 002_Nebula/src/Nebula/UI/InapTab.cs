/*
 * Lists the in-app items of one InapType and remembers which one the player selected. The first
 * time the tab is enabled, it instantiates an item view per filtered item, parents it under
 * m_Content and puts its toggle into the content's ToggleGroup. Each view calls back into Select.
 */
using System.Collections.Generic;
using Nebula.Client.Inaps;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace Nebula.UI
{
    /// <summary>
    /// Receives selections from child views; InapTab implements it to store the chosen InapItem.
    /// </summary>
    public interface ISelectionContainer<T>
    {
        void Select(T item);
    }
    
    public class InapTab : MonoBehaviour, ISelectionContainer<InapItem>
    {
        [SerializeField] private InapType m_InapType;
        [SerializeField] private Transform m_Content = null;
        [SerializeField] private GameObject m_InapItemViewPrefab = null;
        
        /// <summary>
        /// Keeps OnEnable from building the list again when the tab is disabled and re-enabled.
        /// </summary>
        private bool m_Initialized = false;
        private readonly List<InapItemView> m_Views = new List<InapItemView>();
        
        private InapItem m_Selected;

        public void Select(InapItem item)
        {
            m_Selected = item;
        }

        private void OnEnable()
        {
            if (!m_Initialized)
            {
                m_Initialized = true;

                m_Views.Clear();

                // Get inaps from resources.
                var inaps = NebulaApplication.instance.resource.raw.inaps.GetFilteredInaps(m_InapType);
                
                // Create views.
                foreach (var inapItem in inaps)
                {
                    var instance = Instantiate(m_InapItemViewPrefab);
                    // The view and its toggle are searched in the prefab's children, so the prefab
                    // root does not need to carry them.
                    var view = instance.GetComponentInChildren<InapItemView>();
                    view.Initialize(this, inapItem);
                    // worldPositionStays false makes the view take its local layout inside
                    // m_Content rather than keep its world position.
                    instance.transform.SetParent(m_Content, false);
                    // Sharing m_Content's ToggleGroup allows at most one item toggle to be on at a
                    // time, given that m_Content has that component.
                    instance.GetComponentInChildren<Toggle>().group = m_Content.GetComponent<ToggleGroup>();
                    m_Views.Add(view);
                }
            }
        }
    }
}
