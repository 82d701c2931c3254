using Common;
using Nebula.Client.Inventory.Objects;
using Nebula.Mmo.Games;
using UnityEngine.UI;

namespace Nebula.UI.Portrait
{
    /// <summary>
    /// Buttons for an item of the station hold, as the station actions of the inventory view:
    /// equip (weapons, modules) or craft (schemes) first, then put to cargo, sell (weapons,
    /// modules, schemes, equipment, upgrade bonuses), delete, put to bank and detail. Equipping
    /// and crafting need the selected character's level and home workshop to fit the item;
    /// equipping sends its request after a short progress.
    /// </summary>
    public class StationItemActionsManager : BaseItemActionsManager
    {
        public StationItemActionsManager(Button[] buttons, HudActionsView.Data data)
            : base(buttons, data)
        {
        }

        public override void Setup()
        {
            var inventory = CheckData() ? data.source as IInventoryView : null;
            if (inventory == null || inventory.selected == null)
            {
                DeactivateFrom(0);
                return;
            }

            var obj = inventory.selected.Object;
            StartIndex();
            switch (obj.Type)
            {
                case InventoryObjectType.Weapon:
                    var weapon = obj as WeaponInventoryObjectInfo;
                    CheckedButton(HudUtils.instance.mStrResEquip, weapon.Level, weapon.workshop, () => Equip(() => NRPC.EquipWeapon(inventory.currentType, obj.Id)));
                    Next();
                    break;
                case InventoryObjectType.Module:
                    SetButton(current, HudUtils.instance.mStrResEquip, () =>
                    {
                        Equip(() => NRPC.EquipModuleFromHoldToShip(obj.Id));
                        CloseSelf();
                    });
                    Next();
                    break;
                case InventoryObjectType.Scheme:
                    var scheme = obj as SchemeInventoryObjectInfo;
                    CheckedButton(HudUtils.instance.mStrResCraft, scheme.Level, scheme.Workshop, () => MainCanvas.Get.Show(CanvasPanelType.SchemeCraftView, inventory.selected));
                    Next();
                    break;
            }

            if (obj.Type != InventoryObjectType.Module)
            {
                PutToCargoButton(inventory);
                Next();
            }
            switch (obj.Type)
            {
                case InventoryObjectType.Weapon:
                case InventoryObjectType.Module:
                case InventoryObjectType.Scheme:
                case InventoryObjectType.Equipment:
                case InventoryObjectType.UpgradeBonus:
                    SellButton(inventory);
                    Next();
                    break;
            }
            DeleteFromInventoryButton(inventory);
            Next();
            PutToBankButton(inventory);
            Next();
            DetailButton(inventory);
            DeactivateNext();
        }

        /// <summary>Equipping asks the server after the short progress, as the inventory view does.</summary>
        private static void Equip(System.Action request)
        {
            ActionProgressView.Create(HudUtils.instance.mStrResWaiting, 1f, 0.3f, request);
        }

        /// <summary>
        /// A button whose action runs only when the selected character has the level and the home
        /// workshop the item asks for; otherwise a message says which is missing.
        /// </summary>
        private void CheckedButton(string text, int level, Workshop workshop, System.Action action)
        {
            SetButton(current, text, () =>
            {
                var character = SelectCharacterGame.Instance().PlayerCharacters.SelectedCharacter();
                if (SelectCharacterGame.characterLevel < level)
                {
                    MessageBoxView.CreateSimple(string.Empty, HudUtils.instance.mStrResLowLevel, HudUtils.instance.mStrResOK, () => { });
                }
                else if (character == null || (byte)character.HomeWorkshop != (byte)workshop)
                {
                    MessageBoxView.CreateSimple(string.Empty, HudUtils.instance.mStrResInvalidWorkshop, HudUtils.instance.mStrResOK, () => { });
                }
                else
                {
                    action();
                }
                CloseSelf();
            });
        }
    }
}
