/*
 * Builds the action buttons for a selected consumable. A buy button goes in slot 0 only when the
 * player can afford the item, and the slots after it are deactivated. A null item clears the
 * buttons instead.
 */
using Game.Space;
using Nebula.Mmo.Games;
using ServerClientCommon;
using UnityEngine.Events;

namespace Nebula.UI
{
	public class ConsumableActions : BaseActions
	{
		private ConsumableItem data { get; set; }

		public void SetItem(ConsumableItem item)
		{
			data = item;
			if (data != null)
			{
				int index = 0;

				if (IAmHasMoney())
				{
					SetButton(index++, NRes.Get.strings.Get("sbuy"), delegate
					{
						SelectCharacterGame.Instance().BuyConsumableItem(data.id);
						WaitView.Create(() => { }, 10.0f, 10f);   // блокирует экран на 10 секунд
					});
				}
				// index is 1 after adding the buy button and 0 without it, so deactivation starts
				// just past the last filled slot.
				DeactivateFrom(index);
			}
			else
			{
				Clear();
			}
		}

		private bool IAmHasMoney()
		{
			return GameData.instance.HasMoneyFor(data.price);
		}
	}
}
