/*
 * Provides the shared machinery for filling a fixed row of action buttons from HudActionsView
 * data, and a factory that picks a subclass by action type. A subclass's Setup resets a slot
 * cursor with StartIndex and fills the current slot with SetButton or one of the prebuilt helpers.
 * It calls Next between slots and finishes with DeactivateNext, which hides every slot after the
 * last one used. Each prebuilt helper's click handler runs its inventory, bank, sell or detail
 * action and then destroys the portrait actions panel.
 */
using UnityEngine;
using UnityEngine.UI;
using Nebula.Client.Inventory;
using Nebula.Mmo.Games;
using Common;
using ServerClientCommon;
using Nebula.Mmo;

namespace Nebula.UI.Portrait
{
    public abstract class BaseItemActionsManager
    {
        /// <summary>
        /// May be null; Clear, SetButton and DeactivateFrom check for that before touching the
        /// array.
        /// </summary>
        protected Button[] buttons { get; private set; }
        protected HudActionsView.Data data { get; private set; }

        /// <summary>
        /// Cursor for the slot being filled. Only StartIndex resets it and only Next moves it
        /// forward.
        /// </summary>
        private int mIndex;

        public abstract void Setup();

        public BaseItemActionsManager(Button[] buttons, HudActionsView.Data data)
        {
            this.buttons = buttons;
            this.data = data;

            mIndex = 0;
        }

        /// <summary>
        /// Hides every button whatever the cursor says, unlike DeactivateFrom, which starts at an
        /// index.
        /// </summary>
        public virtual void Clear()
        {
            if (buttons != null)
            {
                foreach (var btn in buttons)
                {
                    btn.DeactivateSelf();
                }
            }
        }

        /// <summary>
        /// Shows the button at index, makes it clickable, attaches action through SetSingleListener
        /// and writes text into the first Text found among its children. An index at or past the
        /// array length is ignored, so if a Setup fills more slots than there are buttons, the
        /// extra actions are dropped without error.
        /// </summary>
        protected void SetButton(int index, string text, UnityEngine.Events.UnityAction action)
        {
            if (buttons != null)
            {
                if (index < buttons.Length)
                {
                    buttons[index].ActivateSelf();

                    if (!buttons[index].interactable)
                        buttons[index].interactable = true;

                    buttons[index].SetSingleListener(action);

                    var btnText = buttons[index].GetComponentInChildren<Text>();
                    // Unity's bool conversion on a component is false when none was found, so a
                    // button with no Text child keeps its label.
                    if (btnText)
                    {
                        btnText.text = text;
                    }
                }
            }
        }

        /// <summary>
        /// Hides the buttons from index to the end. DeactivateFrom(0) hides all of them, and an
        /// index at or past the length hides none.
        /// </summary>
        protected void DeactivateFrom(int index)
        {
            if (buttons != null)
            {
                for (int i = index; i < buttons.Length; i++)
                {
                    buttons[i].DeactivateSelf();
                }
            }
        }

        /// <summary>
        /// Expects the cursor to sit on the last filled slot. For example, after filling slots 0
        /// and 1 the cursor is 1; this moves it to 2 and hides slot 2 onward.
        /// </summary>
        protected void DeactivateNext()
        {
            Next();
            DeactivateFrom(current);
        }

        protected bool CheckData()
        {
            return data != null;
        }

        protected void StartIndex()
        {
            mIndex = 0;
        }

        protected void Next()
        {
            mIndex++;
        }

        protected int current
        {
            get { return mIndex; }
        }

        protected void DeleteFromInventoryButton(IInventoryView inventory)
        {
            // The actual removal of the selected item is left to HudUtils.DeleteSelected.
            SetButton(current, HudUtils.instance.mStrResDelete, () =>
            {
                HudUtils.instance.DeleteSelected(inventory);
                Game.Space.Singleton<MainCanvas>.Get.Destroy(CanvasPanelType.PortraitHudActionsView);
            });
        }

        protected void PutToStationButton(IInventoryView inventory)
        {
            SetButton(current, HudUtils.instance.mStrResPutToStation, () =>
            {
                // The selection is read when the button is pressed, not during Setup. Three or
                // fewer units move one at a time; a larger stack opens a splitter for a count from
                // 1 to the stack size.
                if (inventory.selected.Count <= 3)
                {
                    NRPC.MoveItemFromInventoryToStation(inventory.selected.Object.Type, inventory.selected.Object.Id, 1);
                }
                else
                {
                    // Captured so the splitter callback still refers to the item chosen at press
                    // time.
                    var selected = inventory.selected;
                    SplitterView.Create(1, selected.Count, (int cnt) =>
                    {
                        NRPC.MoveItemFromInventoryToStation(selected.Object.Type, selected.Object.Id, cnt);
                    });
                }

                Game.Space.Singleton<MainCanvas>.Get.Destroy(CanvasPanelType.PortraitHudActionsView);
            });
        }

        /// <summary>
        /// Mirrors PutToStationButton in the other direction, from station to inventory, with the
        /// same threshold of three.
        /// </summary>
        protected void PutToCargoButton(IInventoryView inventory)
        {
            SetButton(current, HudUtils.instance.mStrResPutToInventory, () =>
            {
                if (inventory.selected.Count <= 3)
                {
                    NRPC.MoveItemFromStationToInventory(inventory.selected.Object.Type, inventory.selected.Object.Id, 1);
                }
                else
                {
                    var selected = inventory.selected;
                    SplitterView.Create(1, selected.Count, (int cnt) =>
                    {
                        NRPC.MoveItemFromStationToInventory(selected.Object.Type, selected.Object.Id, cnt);
                    });
                }

                Game.Space.Singleton<MainCanvas>.Get.Destroy(CanvasPanelType.PortraitHudActionsView);
            });
        }

        /// <summary>
        /// Unlike the station and cargo moves, which call NRPC with type and id, this sends only
        /// the item id through SelectCharacterGame.
        /// </summary>
        protected void PutToBankButton(IInventoryView inventory)
        {
            SetButton(current, HudUtils.instance.mStrResPutToBank, () =>
            {
                if (inventory.selected.Count <= 3)
                {
                    SelectCharacterGame.Instance().MoveStationToBank(inventory.selected.Object.Id, 1);
                }
                else
                {
                    var selected = inventory.selected;
                    SplitterView.Create(1, selected.Count, (int cnt) =>
                    {
                        SelectCharacterGame.Instance().MoveStationToBank(selected.Object.Id, cnt);
                    });
                }

                Game.Space.Singleton<MainCanvas>.Get.Destroy(CanvasPanelType.PortraitHudActionsView);
            });
        }

        protected void SellButton(IInventoryView inventory)
        {
            SetButton(current, HudUtils.instance.mStrResSell, () =>
            {
                // If nothing is selected when the button is pressed, the buttons are cleared
                // instead of the sell view opening. The panel closes in both cases.
                if (inventory.selected != null)
                {
                    Game.Space.Singleton<MainCanvas>.Get.Show(CanvasPanelType.SellView,
                        new SellView.InitData
                        {
                            item = inventory.selected,
                            inventoryType = inventory.currentType
                        });
                }
                else
                {
                    Clear();
                }

                Game.Space.Singleton<MainCanvas>.Get.Destroy(CanvasPanelType.PortraitHudActionsView);
            });
        }

        /// <summary>
        /// This overload passes the inventory's selection as it stands at click time. The overloads
        /// below pass the fixed item given at setup.
        /// </summary>
        protected void DetailButton(IInventoryView inventory)
        {
            SetButton(current, HudUtils.instance.mStrResDetail, () =>
            {
                Game.Space.Singleton<MainCanvas>.Get.Show(CanvasPanelType.PortraitDetailView, inventory.selected);
                Game.Space.Singleton<MainCanvas>.Get.Destroy(CanvasPanelType.PortraitHudActionsView);
            });
        }

        protected void DetailButton(ConsumableItem item)
        {
            SetButton(current, HudUtils.instance.mStrResDetail, () =>
            {
                Game.Space.Singleton<MainCanvas>.Get.Show(CanvasPanelType.PortraitDetailView, item);
                Game.Space.Singleton<MainCanvas>.Get.Destroy(CanvasPanelType.PortraitHudActionsView);
            });
        }

        protected void DetailButton(ClientInventoryItem item)
        {
            SetButton(current, HudUtils.instance.mStrResDetail, () =>
            {
                Game.Space.Singleton<MainCanvas>.Get.Show(CanvasPanelType.PortraitDetailView, item);
                Game.Space.Singleton<MainCanvas>.Get.Destroy(CanvasPanelType.PortraitHudActionsView);
            });
        }

        /// <summary>
        /// Maps the data's action type to the matching manager. data must be non-null here, because
        /// actionType is read before any subclass runs CheckData.
        /// </summary>
        public static BaseItemActionsManager Create(Button[] buttons, HudActionsView.Data data)
        {
            switch (data.actionType)
            {
                case HudActionsView.HudActionType.CargoSpace:
                    {
                        return new CargoSpaceItemActionsManager(buttons, data);
                    }
                case HudActionsView.HudActionType.CargoStation:
                    {
                        return new CargoStationItemActionsManager(buttons, data);
                    }
                case HudActionsView.HudActionType.Station:
                    {
                        return new StationItemActionsManager(buttons, data);
                    }
                case HudActionsView.HudActionType.Bank:
                    {
                        return new BankItemActionsManager(buttons, data);
                    }
                case HudActionsView.HudActionType.Auction:
                    {
                        return new AuctionItemActionsManager(buttons, data);
                    }
                case HudActionsView.HudActionType.Store:
                    {
                        return new StoreItemActionsManager(buttons, data);
                    }
                case HudActionsView.HudActionType.Consumables:
                    {
                        return new ConsumableItemActionsManager(buttons, data);
                    }
                case HudActionsView.HudActionType.WriteMail:
                    {
                        return new WriteMailMessageActionsManager(buttons, data);
                    }
                case HudActionsView.HudActionType.MessageDetail:
                    {
                        return new MessageDetailActionsManager(buttons, data);
                    }
                case HudActionsView.HudActionType.ReadMail:
                    {
                        return new ReadMailMessageActionsManager(buttons, data);
                    }
                case HudActionsView.HudActionType.MyCoalition:
                    {
                        return new MyCoalitionViewActionsManager(buttons, data);
                    }
                case HudActionsView.HudActionType.FindCoalition:
                    {
                        return new FindCoalitionViewActionsManager(buttons, data);
                    }
                case HudActionsView.HudActionType.Friend:
                    {
                        return new FriendActionsManager(buttons, data);
                    }
                default:
                    {
                        // Any unlisted action type yields null, so calling Setup on the result
                        // without a check would throw.
                        return null;
                    }
            }
        }

        /// <summary>
        /// Logs a message and destroys the portrait actions panel. The consumable manager uses it
        /// to close the panel when nothing can be offered.
        /// </summary>
        protected void CloseSelf()
        {
            UnityEngine.Debug.Log(SpaceExtensions.Color("Hide canvas actions view manager....", "yellow"));
            MainCanvas.Get.Destroy(CanvasPanelType.PortraitHudActionsView);
        }
    }
}
