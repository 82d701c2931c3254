/*
 * Builds the action buttons for an item selected in a cargo-space inventory view, with the layout
 * chosen by the item's inventory object type. Every known type ends with Delete and then Detail,
 * and those two slots move down by one when a type-specific first action is added. Construct is
 * added for outposts, fortifications and turrets of the player's own race. Use is added for repair
 * kits, patches and passive bonuses, and Set Beacon for beacons. The two upgrade types get their
 * "use on" action only when the player's current target is a friendly structure of the right kind.
 * Missing data, a non-inventory source, no selection or an unknown type hide every button.
 */
using Nebula.Client.Inventory;
using Nebula.Mmo.Items;
using Nebula.Mmo.Items.Components;
using Nebula.Mmo.Games;
using UnityEngine.UI;
using UnityEngine.Events;
using Common;
using ServerClientCommon;
using Objects = Nebula.Client.Inventory.Objects;
using Nebula.Mmo;
using UnityEngine;

namespace Nebula.UI.Portrait
{
    public class CargoSpaceItemActionsManager : BaseItemActionsManager
    {
        public CargoSpaceItemActionsManager(Button[] buttons, HudActionsView.Data data)
            : base(buttons, data)
        {
        }

        public override void Setup()
        {
            if (CheckData() == false)
            {
                DeactivateFrom(0);
                return;
            }
            
            var inventory = data.source as IInventoryView;

            if (inventory == null)
            {
                DeactivateFrom(0);
                return;
            }

            // Checked before the switch, because reading Object.Type on a null selection would
            // throw.
            if (inventory.selected == null)
            {
                DeactivateFrom(0);
                return;
            }

            switch (inventory.selected.Object.Type)
            {
                case InventoryObjectType.FUEL:
                {
                    // Plain layout used by FUEL, RAW_MATERIAL, ITEM, WEAPON and TOTEM: Delete in
                    // slot 0, Detail in slot 1, and slot 2 onward hidden.
                    StartIndex();
                    DeleteFromInventoryButton(inventory);
                    Next();
                    DetailButton(inventory);
                    DeactivateNext();

                    break;
                }
                case InventoryObjectType.RAW_MATERIAL:
                {
                    StartIndex();
                    DeleteFromInventoryButton(inventory);
                    Next();
                    DetailButton(inventory);
                    DeactivateNext();

                    break;
                }
                case InventoryObjectType.ITEM:
                {
                    StartIndex();
                    DeleteFromInventoryButton(inventory);
                    Next();
                    DetailButton(inventory);
                    DeactivateNext();

                    break;

                }
                case InventoryObjectType.WEAPON:
                {
                    StartIndex();
                    DeleteFromInventoryButton(inventory);
                    Next();
                    DetailButton(inventory);
                    DeactivateNext();

                    break;
                }
                case InventoryObjectType.OUTPOST:
                    {
                        StartIndex();

                        var item = inventory.selected.Object as Objects.OutpostInventoryObjectInfo;
                        // The item's race is stored as a byte, so the player's race is cast to
                        // byte for the comparison.
                        if (item.race == (byte)NetworkGame.playerRace)
                        {
                            SetButton(current, HudUtils.instance.mStrResConstruct, () =>
                            {
                                HudUtils.instance.ConstructOutpostFromSelected(inventory);
                                Game.Space.Singleton<MainCanvas>.Get.Destroy(CanvasPanelType.PortraitHudActionsView);
                            });
                            // Next is only called inside the race check, so the slots depend on
                            // it. With the same race, Construct is slot 0, Delete slot 1, Detail
                            // slot 2 and slot 3 onward is hidden. With another race, Delete is
                            // slot 0 and Detail slot 1.
                            Next();
                        }

                        DeleteFromInventoryButton(inventory);
                        Next();
                        DetailButton(inventory);
                        DeactivateNext();

                        break;
                    }
                case InventoryObjectType.FORTIFICATION:
                    {
                        StartIndex();

                        var item = inventory.selected.Object as Objects.FortificationInventoryObjectInfo;
                        // Same race-gated Construct pattern as outposts, but it builds a
                        // fortification from the selection.
                        if (item.race == (byte)NetworkGame.playerRace)
                        {
                            SetButton(current, HudUtils.instance.mStrResConstruct, () =>
                            {
                                HudUtils.instance.ConstructFortificationFromSelected(inventory);
                                Game.Space.Singleton<MainCanvas>.Get.Destroy(CanvasPanelType.PortraitHudActionsView);
                            });
                            Next();
                        }

                        DeleteFromInventoryButton(inventory);
                        Next();
                        DetailButton(inventory);
                        DeactivateNext();

                        break;
                    }
                case InventoryObjectType.TURRET:
                    {
                        StartIndex();

                        var item = inventory.selected.Object as Objects.TurretInventoryObjectInfo;
                        // Same race-gated Construct pattern again, for turrets.
                        if (item.race == (byte)NetworkGame.playerRace)
                        {
                            SetButton(current, HudUtils.instance.mStrResConstruct, () =>
                            {
                                HudUtils.instance.ConstructTurretFromSelected(inventory);
                                Game.Space.Singleton<MainCanvas>.Get.Destroy(CanvasPanelType.PortraitHudActionsView);
                            });
                            Next();
                        }

                        DeleteFromInventoryButton(inventory);
                        Next();
                        DetailButton(inventory);
                        DeactivateNext();

                        break;
                    }
                case InventoryObjectType.REPAIR_KIT:
                    {
                        StartIndex();

                        var item = inventory.selected.Object as Objects.RepairKitInventoryObjectInfo;
                        // Repair kits always get Use in slot 0, with no race or target check, so
                        // Delete and Detail take slots 1 and 2.
                        SetButton(current, HudUtils.instance.mStrResUse, () =>
                        {
                            HudUtils.instance.UseSelectedRepairKit(inventory);
                            Game.Space.Singleton<MainCanvas>.Get.Destroy(CanvasPanelType.PortraitHudActionsView);
                        });
                        Next();

                        DeleteFromInventoryButton(inventory);
                        Next();
                        DetailButton(inventory);
                        DeactivateNext();

                        break;
                    }
                case InventoryObjectType.REPAIR_PATCH:
                    {
                        StartIndex();

                        var item = inventory.selected.Object as Objects.RepairPatchInventoryObjectInfo;
                        // Same fixed Use-first layout as repair kits, calling the patch variant of
                        // the HudUtils action.
                        SetButton(current, HudUtils.instance.mStrResUse, () =>
                        {
                            HudUtils.instance.UseSelectedRepairPatch(inventory);
                            Game.Space.Singleton<MainCanvas>.Get.Destroy(CanvasPanelType.PortraitHudActionsView);
                        });

                        Next();

                        DeleteFromInventoryButton(inventory);
                        Next();
                        DetailButton(inventory);
                        DeactivateNext();

                        break;
                    }
                case InventoryObjectType.FORT_UPGRADE:
                    {
                        StartIndex();

                        var item = inventory.selected.Object as Objects.FortUpgradeInventoryObjectInfo;

                        var player = NetworkGame.player;
                        // Use on Fort is offered only if the player has a target and that target
                        // carries an MmoOutpostComponent.
                        if (player.Target.targetItem != null && player.Target.targetItem.GetMmoComponent<MmoOutpostComponent>() != null)
                        {
                            // raceable is checked before Race is compared, so targets without race
                            // information never get the option.
                            if (player.Target.targetItem.raceable != null &&
                                player.Target.targetItem.Race == NetworkGame.playerRace)
                            {
                                SetButton(current, HudUtils.instance.mStrResUseOnFort, () =>
                                {
                                    HudUtils.instance.UpgradeFortFromSelected(inventory);
                                    Game.Space.Singleton<MainCanvas>.Get.Destroy(CanvasPanelType.PortraitHudActionsView);
                                });
                                // When either target check fails, no Next is done, and Delete and
                                // Detail take slots 0 and 1.
                                Next();
                            }
                        }

                        DeleteFromInventoryButton(inventory);
                        Next();
                        DetailButton(inventory);
                        DeactivateNext();

                        break;
                    }
                case InventoryObjectType.OUTPOST_UPGRADE:
                    {
                        StartIndex();

                        var item = inventory.selected.Object as Objects.OutpostUpgradeInventoryObjectInfo;

                        var player = NetworkGame.player;
                        // Same as the fort upgrade, but the target must carry an
                        // MmoMainOutpostComponent.
                        if (player.Target.targetItem != null && player.Target.targetItem.GetMmoComponent<MmoMainOutpostComponent>() != null)
                        {
                            if (player.Target.targetItem.raceable != null &&
                                player.Target.targetItem.Race == NetworkGame.playerRace)
                            {
                                SetButton(current, HudUtils.instance.mStrResUseOnOut, () =>
                                {
                                    HudUtils.instance.UpgradeOutpostFromSelected(inventory);
                                    Game.Space.Singleton<MainCanvas>.Get.Destroy(CanvasPanelType.PortraitHudActionsView);
                                });
                                Next();
                            }
                        }

                        DeleteFromInventoryButton(inventory);
                        Next();
                        DetailButton(inventory);
                        DeactivateNext();

                        break;
                    }
                case InventoryObjectType.BEACON: // Beacon type
                    {
                        StartIndex();

                        // Beacons always get Set Beacon first, so Delete and Detail fall to slots
                        // 1 and 2.
                        SetButton(current, HudUtils.instance.mStrResSetBeacon, () =>
                        {
                            HudUtils.instance.CreateBeaconFromSelected(inventory);
                            Game.Space.Singleton<MainCanvas>.Get.Destroy(CanvasPanelType.PortraitHudActionsView);
                        });
                        Next();

                        DeleteFromInventoryButton(inventory);
                        Next();
                        DetailButton(inventory);
                        DeactivateNext();

                        break;
                    }
                case InventoryObjectType.TOTEM:
                    {
                        StartIndex();

                        DeleteFromInventoryButton(inventory);
                        Next();
                        DetailButton(inventory);
                        DeactivateNext();

                        break;
                    }
                case InventoryObjectType.PASSIVE_BONUS:
                    {
                        StartIndex();

                        // Use does not act on the item here. It opens the passive bonuses view,
                        // closes the panel hub and closes the actions panel.
                        SetButton(current, HudUtils.instance.mStrResUse, () =>
                        {
                            MainCanvas.Get.Show(CanvasPanelType.PassiveBonusesView);
                            MainCanvas.Get.Destroy(CanvasPanelType.PanelHub);
                            MainCanvas.Get.Destroy(CanvasPanelType.PortraitHudActionsView);
                        }); 
                        Next();

                        DeleteFromInventoryButton(inventory);
                        Next();
                        DetailButton(inventory);
                        DeactivateNext();

                        break;
                    }
                default:
                {
                        // The cursor is not used on this path, so no StartIndex is needed before
                        // hiding every button.
                        DeactivateFrom(0);
                        break;
                    }
            }
        }
    }
}
