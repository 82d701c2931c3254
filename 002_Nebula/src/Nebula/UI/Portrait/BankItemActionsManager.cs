/*
 * Fills the portrait item-action buttons for an item selected in a bank inventory view. Slot 0
 * moves the item to the station, slot 1 deletes it, slot 2 opens its details, and every later
 * button is hidden. Setup hides all buttons and returns early when there is no data, when the
 * source is not an IInventoryView, or when nothing is selected.
 */
using UnityEngine;
using Nebula.Mmo.Games;
using UnityEngine.UI;

namespace Nebula.UI.Portrait
{
    public class BankItemActionsManager : BaseItemActionsManager
    {
        public BankItemActionsManager(Button[] buttons, HudActionsView.Data data) 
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

            if (inventory.selected == null)
            {
                DeactivateFrom(0);
                return;
            }

            var type = inventory.selected.Object.Type;

            StartIndex();

            {
                SetButton(current, HudUtils.instance.mStrResPutToStation, () =>
                {
                    // The stack size is read when the button is pressed. A stack of three or fewer
                    // moves one unit at once. A larger stack opens a splitter with a range from 1
                    // to the stack size, so a stack of 10 lets the player pick 1 to 10.
                    if (inventory.selected.Count <= 3)
                    {
                        SelectCharacterGame.Instance().MoveBankToStation(inventory.selected.Object.Id, 1);
                    }
                    else
                    {
                        // The selection is captured here so the splitter callback acts on the item
                        // that was selected when the button was pressed.
                        var selected = inventory.selected;
                        SplitterView.Create(1, selected.Count, (int cnt) =>
                        {
                            SelectCharacterGame.Instance().MoveBankToStation(selected.Object.Id, cnt);
                        });
                    }

                    // The actions panel is destroyed right away, even while the splitter is still
                    // open for a count.
                    Game.Space.Singleton<MainCanvas>.Get.Destroy(CanvasPanelType.PortraitHudActionsView);
                });
            }

            Next();

            {
                SetButton(current, HudUtils.instance.mStrResDelete, () =>
                {
                    // Deletion uses the same threshold of three as the move above: one unit
                    // directly, otherwise a splitter count.
                    if (inventory.selected.Count <= 3)
                    {
                        SelectCharacterGame.Instance().RemoveBankItem(inventory.selected.Object.Id, 1);
                    }
                    else
                    {
                        var selected = inventory.selected;
                        SplitterView.Create(1, selected.Count, (int cnt) =>
                        {
                            SelectCharacterGame.Instance().RemoveBankItem(selected.Object.Id, cnt);
                        });
                    }

                    Game.Space.Singleton<MainCanvas>.Get.Destroy(CanvasPanelType.PortraitHudActionsView);
                });
            }

            Next();

            DetailButton(inventory);
            // The cursor is on slot 2 (detail), so this hides slot 3 and every later slot.
            DeactivateNext();
        }
    }
}
