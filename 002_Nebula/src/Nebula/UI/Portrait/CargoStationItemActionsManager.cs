/*
 * Builds the action buttons for an item selected in an inventory view on the cargo-station screen.
 * Every known inventory object type gets the same three actions: Put To Station in slot 0, Delete
 * in slot 1 and Detail in slot 2, with slot 3 onward hidden. Unlike the cargo-space layout, there
 * are no Construct, Use, Set Beacon or upgrade actions and no race or target checks. Missing data,
 * a source that is not an IInventoryView, or no selection hide every button before the switch is
 * reached.
 */
using Nebula.Client.Inventory;
using Nebula.Mmo.Items;
using Nebula.Mmo.Items.Components;
using Nebula.Mmo.Games;
using UnityEngine.UI;
using UnityEngine.Events;
using Common;
using ServerClientCommon;
using Nebula.Mmo;

namespace Nebula.UI.Portrait
{
    public class CargoStationItemActionsManager : BaseItemActionsManager
    {
        public CargoStationItemActionsManager(Button[] buttons, HudActionsView.Data data)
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

            // The selection must be non-null before Object.Type is read in the switch below.
            if (inventory.selected == null)
            {
                DeactivateFrom(0);
                return;
            }

            // The default case deactivates the buttons, so an unknown type shows no actions.
            switch (inventory.selected.Object.Type)
            {
                case InventoryObjectType.FUEL:
                    {
                        StartIndex();
                        // The move goes through NRPC with the item's type and id. Stacks larger
                        // than three open a splitter for the count, as set up in the base class.
                        PutToStationButton(inventory);
                        Next();
                        DeleteFromInventoryButton(inventory);
                        Next();
                        DetailButton(inventory);
                        // The cursor is on slot 2, so this hides slot 3 and every later button.
                        DeactivateNext();

                        break;
                    }
                case InventoryObjectType.RAW_MATERIAL:
                    {
                        StartIndex();
                        PutToStationButton(inventory);
                        Next();
                        DeleteFromInventoryButton(inventory);
                        Next();
                        DetailButton(inventory);
                        DeactivateNext();

                        break;
                    }
                case InventoryObjectType.ITEM:
                    {
                        StartIndex();
                        PutToStationButton(inventory);
                        Next();
                        DeleteFromInventoryButton(inventory);
                        Next();
                        DetailButton(inventory);
                        DeactivateNext();

                        break;

                    }
                case InventoryObjectType.WEAPON:
                    {
                        StartIndex();
                        PutToStationButton(inventory);
                        Next();
                        DeleteFromInventoryButton(inventory);
                        Next();
                        DetailButton(inventory);
                        DeactivateNext();

                        break;
                    }
                case InventoryObjectType.OUTPOST:
                    {
                        // Outposts get no Construct action here, even for the player's own race.
                        StartIndex();
                        PutToStationButton(inventory);
                        Next();

                        DeleteFromInventoryButton(inventory);
                        Next();
                        DetailButton(inventory);
                        DeactivateNext();

                        break;
                    }
                case InventoryObjectType.FORTIFICATION:
                    {
                        // Fortifications also skip the race check and the Construct option they
                        // have in cargo space.
                        StartIndex();
                        PutToStationButton(inventory);
                        Next();

                        DeleteFromInventoryButton(inventory);
                        Next();
                        DetailButton(inventory);
                        DeactivateNext();

                        break;
                    }
                case InventoryObjectType.TURRET:
                    {
                        // Turrets follow the same plain three-slot layout.
                        StartIndex();
                        PutToStationButton(inventory);
                        Next();

                        DeleteFromInventoryButton(inventory);
                        Next();
                        DetailButton(inventory);
                        DeactivateNext();

                        break;
                    }
                case InventoryObjectType.REPAIR_KIT:
                    {
                        // Repair kits can only be moved, deleted or inspected here, with no Use
                        // slot.
                        StartIndex();
                        PutToStationButton(inventory);
                        Next();

                        DeleteFromInventoryButton(inventory);
                        Next();
                        DetailButton(inventory);
                        DeactivateNext();

                        break;
                    }
                case InventoryObjectType.REPAIR_PATCH:
                    {
                        // Repair patches have no Use slot either.
                        StartIndex();
                        PutToStationButton(inventory);
                        Next();

                        DeleteFromInventoryButton(inventory);
                        Next();
                        DetailButton(inventory);
                        DeactivateNext();

                        break;
                    }
                case InventoryObjectType.FORT_UPGRADE:
                    {
                        // Fort upgrades have no target check and no use-on-fort action here.
                        StartIndex();
                        PutToStationButton(inventory);
                        Next();

                        DeleteFromInventoryButton(inventory);
                        Next();
                        DetailButton(inventory);
                        DeactivateNext();

                        break;
                    }
                case InventoryObjectType.OUTPOST_UPGRADE:
                    {
                        // Outpost upgrades likewise have no use-on-outpost action.
                        StartIndex();
                        PutToStationButton(inventory);
                        Next();

                        DeleteFromInventoryButton(inventory);
                        Next();
                        DetailButton(inventory);
                        DeactivateNext();

                        break;
                    }
                case InventoryObjectType.BEACON: // Beacon type
                    {
                        // Beacons have no Set Beacon action here.
                        StartIndex();
                        PutToStationButton(inventory);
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

                        PutToStationButton(inventory);
                        Next();

                        DeleteFromInventoryButton(inventory);
                        Next();
                        DetailButton(inventory);
                        DeactivateNext();

                        break;
                    }
                case InventoryObjectType.PASSIVE_BONUS:
                    {
                        // Passive bonuses have no Use action that opens the bonuses view.
                        StartIndex();
                        PutToStationButton(inventory);
                        Next();

                        DeleteFromInventoryButton(inventory);
                        Next();
                        DetailButton(inventory);
                        DeactivateNext();

                        break;
                    }
                default:
                    {
                        DeactivateFrom(0);
                        break;
                    }
            }
        }
    }
}
