/*
 * Shows a single in-app purchase entry and reports its selection to the owning container.
 * Initialize stores the container and item, fills the icon, localized name and description, and a
 * dollar price. It also wires the toggle so that switching it on calls the container's Select with
 * this item.
 */
using Nebula.Client.Inaps;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Nebula.UI
{
    /// <summary>
    /// Carries no behaviour of its own; adding it to an object makes Unity also add an EventTrigger
    /// there.
    /// </summary>
    [RequireComponent(typeof(EventTrigger))]
    public class IgnoreRaycastCheck : MonoBehaviour
    {
    }
    
    public class InapItemView : MonoBehaviour
    {
        [SerializeField] private Image icon = null;
        [SerializeField] private Text itemName = null;
        [SerializeField] private Text itemDescription = null;
        [SerializeField] private Button purchaseButton = null;
        [SerializeField] private Text priceText = null;
        [SerializeField] private Toggle selectionToggle = null;
        
        private ISelectionContainer<InapItem> m_Container;
        private InapItem m_Item;

        public void Initialize(ISelectionContainer<InapItem> container, InapItem item)
        {
            m_Container = container;
            m_Item = item;

            icon.overrideSprite = Game.Space.Singleton<NRes>.Get.sprites.InapIcon(m_Item.icon);
            itemName.text = Game.Space.Singleton<NRes>.Get.strings.Get(m_Item.name);
            itemDescription.text = Game.Space.Singleton<NRes>.Get.strings.Get(m_Item.description);
            // The price is prefixed with a dollar sign, so a price of 5 is shown as "$5".
            priceText.text = "$" + m_Item.price;

            // Only switching on selects the item; switching off does not clear the container's
            // selection, which keeps the last item chosen.
            selectionToggle.SetSingleListener(isOn =>
            {
                if(isOn) m_Container.Select(m_Item);
            });

            purchaseButton.SetSingleListener(() =>
            {
            });
        }
    }
}
