/*
 * A row view for one consumable item. SetItem fills the icon, name, count and price, and wires the
 * toggle so that turning it on calls Select on the parent given by SetParent. Null data blanks the
 * row and removes the toggle handler.
 */
using Game.Space;
using Nebula.Mmo.Games;
using Nebula.UI.Base;
using ServerClientCommon;
using UnityEngine;
using UnityEngine.UI;

namespace Nebula.UI
{
	public class ConsumableItemView : MonoBehaviour, IDataView<ConsumableItem>
	{
		public Toggle toggle;
		public Image iconImage;
		public Text nameText;
		public Text countText;
		public Text priceText;

		public ConsumableViewBase parent { get; private set; }

		public void SetItem(ConsumableItem item)
		{
			data = item;

			if (data != null)
			{
				iconImage.overrideSprite = NRes.Get.sprites.GetConsumableImage(NetworkGame.playerRace, data.type);
				nameText.text = NRes.Get.strings.GetConsumableName(data.id);
				countText.text = data.count.ToString();
				priceText.text = data.price.ToString();
				// Listeners are replaced on every SetItem, so a reused row reports only its
				// current item.
				toggle.onValueChanged.RemoveAllListeners();
				toggle.onValueChanged.AddListener(delegate (bool ison)
				{
					if (ison)
					{
						// SetParent must have been called before the toggle turns on, since parent
						// is used here directly.
						parent.Select(data);
					}
				});
			}
			else
			{
				Clear();
			}
		}

		private void Clear()
		{
			iconImage.overrideSprite = NRes.Get.sprites.TransparentSprite();
			nameText.text = string.Empty;
			countText.text = string.Empty;
			priceText.text = string.Empty;
			toggle.onValueChanged.RemoveAllListeners();
		}

		public ConsumableItem data { get; private set; }

		public void SetParent(ConsumableViewBase inParent)
		{
			parent = inParent;
		}
	}
}
