/*
 * Fills one row of the PvP store. SetItem stores the item, sets the icon and name from the
 * player's current ship, wires the buy button, and then sets the price and button state.
 * UpdateDynamic runs again whenever points change, to recolour the price and turn buying on or
 * off. Module rows take their icon from the module now fitted in the item's slot type, and weapon
 * rows take theirs from the ship's current weapon.
 */
using UnityEngine;
using UnityEngine.UI;
using Nebula.Client.PvpStore;
using Common;
using Game.Space;
using Nebula.Resources;

namespace Nebula.UI
{
    public class PvpStoreItemView : MonoBehaviour
    {
        public Image iconImage;
        public Text nameText;
        public Text priceText;
        public Button buyButton;

        public PvpStoreItem item { get; private set; }

        public void SetItem(PvpStoreItem item)
        {
            this.item = item;

            // An item that is neither a module nor a weapon keeps whatever icon and name the
            // prefab had.
            if (item.isModule)
            {
                SetupModuleImage();
                SetupModuleName();
            }
            else if (item.isWeapon)
            {
                SetupWeaponImage();
                SetupWeaponName();
            }

            UpdatePrice();

            // The handler reads this.item at click time, so it buys whatever item the last SetItem
            // call stored.
            buyButton.SetSingleListener(() =>
            {
                // Only an exactly full inventory is refused here; the error goes to the log view,
                // and no sound or buy request follows.
                bool isFull = GameData.instance.inventory.SlotsUsed == GameData.instance.inventory.MaxSlots;
                if (isFull)
                {
                    Singleton<MainCanvas>.Get.logView.Add(Singleton<MainCanvas>.Get.logView.formatter.FormatRPCError(RPCErrorCode.FullInventory));
                    return;
                }

                Singleton<global::AudioControloller>.Get.PlayUI(UISoundType.ButtonClick);
                Nebula.Mmo.Games.SelectCharacterGame.Instance().BuyPvpItem(this.item.type);
            });

            UpdateBuyButton();
        }

        public void UpdateDynamic()
        {
            UpdatePrice();
            UpdateBuyButton();
        }


        private void SetupModuleImage()
        {
            ShipModelSlotType slotType = item.slotType;
            var module = GameData.instance.ship.ShipModel.Slot(slotType).Module;
            iconImage.overrideSprite = Singleton<NRes>.Get.sprites.SpriteModule(module.templateId);
        }

        private void SetupModuleName()
        {
            nameText.text = Singleton<NRes>.Get.strings.inventoryItemNameResolver.PvpStoreModuleName(
                Nebula.Mmo.Games.NetworkGame.playerRace, item.slotType);
        }

        private void SetupWeaponImage()
        {
            Nebula.Client.Inventory.Objects.WeaponInventoryObjectInfo weapon = GameData.instance.ship.Weapon.WeaponObject;
            iconImage.overrideSprite = Singleton<NRes>.Get.sprites.WhiteWeaponIcon(weapon);
        }

        private void SetupWeaponName()
        {
            nameText.text = Singleton<NRes>.Get.strings.inventoryItemNameResolver.PvpStoreWeaponName(
                Nebula.Mmo.Games.NetworkGame.playerRace);
        }

        private void UpdatePrice()
        {
            string colorPrice = "white";
            string pvpPoints = Singleton<NRes>.Get.strings.Get("inventory_price");
            // Example: 80 points against a price of 100 shows the price in red, while equal points
            // stay white.
            if (GameData.instance.store.pvpPoints < item.price)
                colorPrice = "red";

            priceText.text = pvpPoints + ": " + item.price.ToString().Color(colorPrice);
        }

        private void UpdateBuyButton()
        {
            // With no avatar there is no level to check, so buying stays off.
            if (Nebula.Mmo.Games.NetworkGame.Instance().Avatar == null)
            {
                buyButton.DeactivateSelf();
                return;
            }

            // Buying needs both level 5 and enough points; at level 4 the button is off no matter
            // how many points the player has.
            if (Nebula.Mmo.Games.NetworkGame.Instance().Avatar.character.level < 5 ||
                GameData.instance.store.pvpPoints < item.price)
                buyButton.DeactivateSelf();
            else
                buyButton.ActivateSelf();
        }
    }
}
