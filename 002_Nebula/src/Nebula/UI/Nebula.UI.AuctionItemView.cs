/*
 * Displays one auction lot as a selectable row. SetItem builds a ClientInventoryItem from the lot
 * and fills in the icon, name, count, price, elapsed days and required level, then colours the
 * row. Turning the toggle on passes the lot to the AuctionViewBase given by SetAuction. The
 * colours flag lots the player cannot buy: a red price when credits fall short, and a red name and
 * colour swatch when the lot belongs to the current login. Otherwise every field takes the item's
 * own colour.
 */
using Nebula.Client;
using Nebula.Client.Auction;
using Nebula.Client.Inventory;
using Nebula.Client.Inventory.Objects;
using Nebula.Mmo.Games;
using Nebula.UI.Base;
using Game.Space;
using UnityEngine;
using UnityEngine.UI;
using Nebula.Mmo.Items;

namespace Nebula.UI
{
	public class AuctionItemView : MonoBehaviour
	{
		public Image colorImage;
		public Image iconImage;

		public Text nameText;
		public Text countText;
		public Text priceText;
		public Text expireText;

		public Toggle selectToggle;
		public Text levelText;

		private AuctionViewBase mAuction;
		private AuctionItem mItem;
		private ClientInventoryItem mInventoryItem = null;

		private void OnEnable()
		{
			// Clearing the listeners first stops a re-enabled row from registering the handler
			// twice.
			selectToggle.onValueChanged.RemoveAllListeners();
			selectToggle.onValueChanged.AddListener((bool isOn) =>
			{
				// Only turning the toggle on selects the lot; turning it off leaves the auction's
				// selection unchanged, and rows without an item are ignored.
				if (isOn && item != null)
				{
					mAuction.SetDetails(item);
				}
			});
		}

		public void SetAuction(AuctionViewBase auction)
		{
			mAuction = auction;
		}

		public void SetItem(AuctionItem item)
		{
			mItem = item;
			var inventoryObject = InventoryObjectInfoFactory.Get(item.objectInfo);
			mInventoryItem = new ClientInventoryItem(inventoryObject, item.count);
			colorImage.overrideSprite = NRes.Get.sprites.SpriteColor(inventoryItem.Object);
			iconImage.overrideSprite = NRes.Get.sprites.SpriteForItem(inventoryItem.Object);
			nameText.text = NRes.Get.strings.inventoryItemNameResolver.Resolve(inventoryItem);
			countText.text = inventoryItem.Count.ToString();
			priceText.text = item.price.ToString();
			// Current time as whole seconds since the Unix epoch in UTC, which is subtracted from
			// item.time below.
			var now = (long)(System.DateTime.UtcNow - new System.DateTime(1970, 1, 1)).TotalSeconds;
			// Whole days elapsed since item.time, truncated: a difference of 200000 s gives 2.31,
			// shown as 2.
			var days = (int)((now - item.time) / 86400f);
			expireText.text = days.ToString();

			SetLevelText(mInventoryItem);

			UpdateColors();
		}

		private void SetLevelText(ClientInventoryItem item)
		{
			int requireLevel = 0;
			// Only modules, schemes and weapons carry a level. Other types count as 0, which
			// leaves the text empty, although the colour test below still compares against 0.
			switch (item.Object.Type)
			{
				case Common.InventoryObjectType.Module:
					requireLevel = (item.Object as ClientShipModule).level;
					break;
				case Common.InventoryObjectType.Scheme:
					requireLevel = (item.Object as SchemeInventoryObjectInfo).Level;
					break;
				case Common.InventoryObjectType.Weapon:
					requireLevel = (item.Object as WeaponInventoryObjectInfo).Level;
					break;

				default:
					requireLevel = 0;
					break;
			}

			if (requireLevel > 0)
			{
				levelText.text = requireLevel.ToString();
			}
			else
			{
				levelText.text = string.Empty;
			}

			// Green means the character's level meets the requirement and red means it does not.
			if (player.character.level >= requireLevel)
			{
				levelText.color = Color.green;
			}
			else
			{
				levelText.color = Color.red;
			}
		}

		private MyItem player
		{
			get
			{
				return NetworkGame.player;
			}
		}

		private void UpdateColors()
		{
			int credits = GameData.instance.store.credits;

			if (item.price > credits
				|| item.login == LoginGame.Instance().login)
			{
				if (item.price > credits)
					MakeUnavailable(InventoryItemViewBase.UnavailableReason.Price);

				if (item.login == LoginGame.Instance().login)
					MakeUnavailable(InventoryItemViewBase.UnavailableReason.Login);

				// In this branch MakeUnavailable has already set the name, swatch and price
				// colours; the count takes the item colour and the expire text stays white.
				countText.color = Utils.ItemColor(inventoryItem.Object.MyColor());
				expireText.color = Color.white;
			}
			else
			{
				nameText.color = Utils.ItemColor(inventoryItem.Object.MyColor());
				colorImage.color = Utils.ItemColor(inventoryItem.Object.MyColor());
				countText.color = Utils.ItemColor(inventoryItem.Object.MyColor());
				priceText.color = Utils.ItemColor(inventoryItem.Object.MyColor());
				expireText.color = Utils.ItemColor(inventoryItem.Object.MyColor());
			}
		}

		private void MakeUnavailable(InventoryItemViewBase.UnavailableReason reason)
		{
			// Each reason turns only its own fields red and sets the other reason's fields back to
			// the item colour.
			if (reason == InventoryItemViewBase.UnavailableReason.Price)
			{
				priceText.color = Color.red;
			}
			else
			{
				priceText.color = Utils.ItemColor(inventoryItem.Object.MyColor());
			}

			if (reason == InventoryItemViewBase.UnavailableReason.Login)
			{
				nameText.color = Color.red;
				colorImage.color = Color.red;
			}
			else
			{
				nameText.color = Utils.ItemColor(inventoryItem.Object.MyColor());
				colorImage.color = Utils.ItemColor(inventoryItem.Object.MyColor());
			}
		}

		public AuctionItem item
		{
			get { return mItem; }
		}

		public ClientInventoryItem inventoryItem
		{
			get { return mInventoryItem; }
		}
	}
}
