/*
 * Builds the action buttons for a consumable selected in a ConsumableViewBase. It puts Detail in
 * slot 0 and Buy in slot 1 only when GameData reports enough money for the item's price. If data,
 * source or selection is missing, or the player cannot afford the item, every button from the
 * relevant slot on is hidden and the actions panel is closed.
 */
using Game.Space;
using Nebula.Mmo.Games;
using UnityEngine.UI;
using UnityEngine.Events;
using Common;
using ServerClientCommon;
using UnityEngine;

namespace Nebula.UI.Portrait
{
    public class ConsumableItemActionsManager : BaseItemActionsManager
    {
        public ConsumableItemActionsManager(Button[] buttons, HudActionsView.Data data)
            : base(buttons, data)
        {
        }

        public override void Setup()
        {
            if (CheckData() == false)
			{
				Debug.Log("check data false");
                DeactivateFrom(0);
				CloseSelf();
                return;
            }
			Debug.Log("check data true");

            var consumable = data.source as Nebula.UI.Base.ConsumableViewBase;
            if (consumable == null)
            {
                DeactivateFrom(0);
				CloseSelf();
				Debug.Log("consumable false");
                return;
            }
			Debug.Log("consumable true");

            var item = consumable.selected;
            if (item == null)
            {
                DeactivateFrom(0);
				CloseSelf();
				Debug.Log("item false");
                return;
            }
			Debug.Log("item true");

            // Detail is set before the money check, so slot 0 is filled on every path that gets
            // this far.
            StartIndex();
            DetailButton(item);
            Next();
            if (GameData.instance.HasMoneyFor(item.price))
            {
                SetButton(current, Singleton<NRes>.Get.strings.Get("sbuy"), () =>
                {
                    // Buying sends only the item id, shows a wait view and closes the panel
                    // without waiting for the result.
                    SelectCharacterGame.Instance().BuyConsumableItem(item.id);
                    WaitView.Create(1.0f, 2.0f);
                    CloseSelf();
                });
                // The cursor is on the Buy slot, so this hides slot 2 onward.
                DeactivateNext();
            }
            else
            {
                // Without enough money, slot 1 onward is hidden and the panel closes right away,
                // so no action stays on screen.
                DeactivateFrom(current);
				CloseSelf();
                return;
            }
        }
    }
}
