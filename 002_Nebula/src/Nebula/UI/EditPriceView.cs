/*
 * A modal dialog for changing the price of a store item. Setup accepts only an exact StoreItem,
 * shows its icon, name and current price, and pre-fills the input with that price. Each edit is
 * passed through SellView.CheckPriceText. Apply sends the parsed price with the item's id to
 * SelectCharacterGame and then closes the dialog. Escape and the close button close it without
 * sending anything.
 */
using Game.Space;
using Nebula.Mmo.Games;
using UnityEngine;
using UnityEngine.UI;

namespace Nebula.UI
{
	public class EditPriceView : BaseView, IModalView
	{
		public Image colorImage;
		public Image iconImage;
		public Text itemNameText;
		public Text currentPriceText;
		public InputField input;

		private Client.Store.StoreItem mItem;

		private bool mResourceLoaded = false;

		private void LoadResources()
		{
			if (!mResourceLoaded)
			{
				mResourceLoaded = true;
			}
		}

		public override void Setup(object objData)
		{
			LoadResources();

			// The exact type comparison rejects subclasses of StoreItem as well as null, and on
			// rejection mItem keeps its previous value.
			if (objData == null || objData.GetType() != typeof(Client.Store.StoreItem))
			{
				Debug.LogError("Invalid input paarmeter EditPriceView");
				return;
			}

			var storeItem = objData as Client.Store.StoreItem;
			mItem = storeItem;
			var info = Client.Inventory.InventoryObjectInfoFactory.Get(storeItem.objectInfo);
			var item = new Client.Inventory.ClientInventoryItem(info, storeItem.count);
			colorImage.overrideSprite = NRes.Get.sprites.SpriteColor(item.Object);
			iconImage.overrideSprite = NRes.Get.sprites.SpriteForItem(item.Object);
			itemNameText.text = NRes.Get.strings.inventoryItemNameResolver.Resolve(item);
			currentPriceText.text = HudUtils.instance.mStrResCurrentPrice + " " + string.Format("{0}", storeItem.price);
			input.text = storeItem.price.ToString();
		}

		public void OnPriceTextChanged()
		{
			// Each change writes the filtered result back into the field.
			input.text = SellView.CheckPriceText(input.text);
		}

		public void OnApplyButton()
		{
			int price = int.Parse(input.text);

			SelectCharacterGame.Instance().SetNewPrice(mItem.storeItemID, price);
			MainCanvas.Get.Destroy(CanvasPanelType.EditPriceView);
		}

		public void OnCloseButton()
		{
			MainCanvas.Get.Destroy(CanvasPanelType.EditPriceView);
		}

		/// <summary>
		/// Escape is the only keyboard command this dialog handles.
		/// </summary>
		public void OnCommand(Keyboard.KeyboardCommand command)
		{
			if (command.code == KeyCode.Escape)
			{
				OnCloseButton();
			}
		}
	}
}
