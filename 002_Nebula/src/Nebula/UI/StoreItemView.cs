/*
 * One row in the player's store list, filled by SetItem from a StoreItem. SetItem builds a
 * ClientInventoryItem from the item's objectInfo to get the icon, name, level and color. The row's
 * toggle reports selection to the owning MyStoreViewBase through SetDetails, so SetStore must be
 * called before the toggle can turn on. The price turns red when it is above the store credits in
 * GameData.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Game.Space;
using Nebula.Client;
using Nebula.Client.Inventory;

namespace Nebula.UI {

    public class StoreItemView : MonoBehaviour {

        public Image colorImage;
        public Image iconImage;
        public Text nameText;
        public Text countText;
        public Text priceText;
        public Text expireText;
        
        public Toggle selectToggle;
        Base.MyStoreViewBase mStore;
        Client.Store.StoreItem mItem;
        ClientInventoryItem mInventoryItem;

        public Text levelText;

        void OnEnable() {

            // Clearing first stops a new listener from being added on every enable;
            // RemoveAllListeners does not touch listeners set in the inspector.
            selectToggle.onValueChanged.RemoveAllListeners();

            selectToggle.onValueChanged.AddListener((isOn) => {

                // Only switching on reports a selection, and a row with no item is ignored.
                if(isOn && item != null) {

                    mStore.SetDetails(item);

                }

            });

        }

        public void SetStore(Base.MyStoreViewBase store) {

            mStore = store;

        }

        public Client.Store.StoreItem item {

            get {

                return mItem;

            }

        }

        public ClientInventoryItem inventoryItem {

            get {

                return mInventoryItem;

            }

        }

        public void SetItem(Client.Store.StoreItem item) {

            mItem = item;
            mInventoryItem = new ClientInventoryItem(Nebula.Client.Inventory.InventoryObjectInfoFactory.Get(item.objectInfo), item.count);

            colorImage.overrideSprite = NRes.Get.sprites.SpriteColor(inventoryItem.Object);
            iconImage.overrideSprite = NRes.Get.sprites.SpriteForItem(inventoryItem.Object);
            nameText.text = NRes.Get.strings.inventoryItemNameResolver.Resolve(inventoryItem);
            countText.text = inventoryItem.Count.ToString();
            priceText.text = item.price.ToString();

            // Seconds since the Unix epoch in UTC, compared with item.time, which is taken to be
            // in seconds.
            long fromEpoch = (long)(System.DateTime.UtcNow - new System.DateTime (1970, 1, 1)).TotalSeconds;
            // Whole days elapsed since item.time, found by dividing by 86400; a difference of
            // 172800 seconds shows 2.
            int days = (int)(System.Convert.ToSingle(fromEpoch - item.time))/(60*60*24);
            expireText.text = days.ToString();

            SetLevelText(mInventoryItem);
            nameText.color = Utils.ItemColor(inventoryItem.Object.MyColor());
            colorImage.color = Utils.ItemColor(inventoryItem.Object.MyColor());
            countText.color = Utils.ItemColor(inventoryItem.Object.MyColor());
            expireText.color = Utils.ItemColor(inventoryItem.Object.MyColor());
            int store_credits = GameData.instance.store.credits;
            // Equal counts as affordable, so a price of 300 with 300 credits keeps the item color
            // and 301 turns red.
            if (item.price <= store_credits)
                priceText.color = Utils.ItemColor(inventoryItem.Object.MyColor());
            else
                priceText.color = Color.red;
        }

        void SetLevelText(ClientInventoryItem item) {

            int level = 0;

            // Only ship modules, schemes and weapons have a level; every other type counts as 0.
            switch((Common.InventoryObjectType)item.Object.Type) {

                case Common.InventoryObjectType.ShipModule:

                    level = (item.Object as ClientShipModule).level;
                    break;

                case Common.InventoryObjectType.Scheme:

                    level = (item.Object as Client.Inventory.Objects.SchemeInventoryObjectInfo).Level;
                    break;

                case Common.InventoryObjectType.Weapon:

                    level = (item.Object as Client.Inventory.Objects.WeaponInventoryObjectInfo).Level;
                    break;

                default:

                    level = 0;
                    break;

            }

            // A level of 0 hides the number rather than showing "0".
            if(level > 0) {

                levelText.text = level.ToString();

            }
            else {

                levelText.text = string.Empty;

            }            

            // Green when the player's level meets the item's; with level 0 it is green whenever
            // the player's level is not negative.
            if(player.character.level >= level) {

                levelText.color = Color.green;

            }
            else {

                levelText.color = Color.red;

            }

        }

        Nebula.Mmo.Items.MyItem player {

            get {

                // Reads the player from NetworkGame on each access instead of caching it.
                return Nebula.Mmo.Games.NetworkGame.player;

            }

        }

    }

}
