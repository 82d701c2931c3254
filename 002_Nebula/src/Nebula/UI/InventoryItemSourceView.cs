/*
 * Shows one inventory item as a selectable row and reports selection to an InventorySourceView.
 * SetItem fills the icon, color, name, type, price and count, and SetContainer must be called
 * before the toggle can forward a selection.
 */
using UnityEngine;
using Nebula.Client.Inventory;
using UnityEngine.UI;

namespace Nebula.UI
{
    public class InventoryItemSourceView : MonoBehaviour
    {
        public Image colorImage;
        public Image iconImage;
        public Text nameText;
        public Text typeText;
        public Text countText;
        public Text priceText;
        public Toggle toggle;

        private ClientInventoryItem mItem;
        private InventorySourceView sourceView;

        private void Start()
        {

        }

        private void OnEnable()
        {
            // Clearing first keeps repeated enables from stacking handlers; the lambda reads item
            // when it fires, so it uses whatever SetItem stored last.
            toggle.onValueChanged.RemoveAllListeners();
            toggle.onValueChanged.AddListener((bool isOn) =>
            {
                if (isOn && item != null && sourceView)
                {
                    sourceView.Select(item);
                }
            });
        }

        public void SetItem(ClientInventoryItem item)
        {
            mItem = item;
            iconImage.overrideSprite = Game.Space.Singleton<NRes>.Get.sprites.SpriteForItem(item.Object); 
            colorImage.overrideSprite = Game.Space.Singleton<NRes>.Get.sprites.SpriteColor(item.Object);
            nameText.text = Game.Space.Singleton<NRes>.Get.strings.inventoryItemNameResolver.Resolve(item);
            // The name, type, price and count texts all take the same tint from the item's color.
            nameText.color = Utils.ItemColor(item.Object.MyColor());
            // The key is built from the lowercased enum name, so a SHIP_MODULE item looks up
            // "type_ship_module".
            typeText.text = this.ResourceString("type_" + item.Object.Type.ToString().ToLower());
            typeText.color = Utils.ItemColor(item.Object.MyColor());
            int price = 0;
            // An item without a listed price shows 0.
            if (!GameData.instance.itemPriceCollection.TryGetPrice(item.Object, out price))
            {
                price = 0;
            }
            priceText.text = string.Format("{0}", price);
            priceText.color = Utils.ItemColor(item.Object.MyColor());
            countText.text = string.Format("{0}", item.Count);
            countText.color = Utils.ItemColor(item.Object.MyColor());
        }

        public ClientInventoryItem item
        {
            get
            {
                return mItem;
            }
        }
        
        public void SetContainer(InventorySourceView container)
        {
            sourceView = container;
        }
    } 
}
