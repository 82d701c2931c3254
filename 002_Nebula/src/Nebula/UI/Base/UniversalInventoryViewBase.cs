/*
 * Builds a selectable list of inventory items from a Data payload that MainCanvas passes to Setup,
 * with one InventoryItemViewBase per item, all in the content's ToggleGroup. Item views report a
 * choice through SetItemDetails, which stores it and feeds it to the count slider. The OK button
 * hands the selected item and slider count to Data.okAction and then destroys the panel, while the
 * close button only destroys it. ShowForChat joins the player and station inventories and hides
 * the count selector.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

using Game.Space;

using Common;
using Nebula.Client.Inventory;

namespace Nebula.UI.Base
{
	public class UniversalInventoryViewBase : BaseView, IInventoryView
	{
		public class Data
		{
			/// <summary>
			/// Defaults to true, so the slider stays visible unless SetShowCountSelector(false) is
			/// called.
			/// </summary>
			private bool mShowCountSelector = true;

			public List<ClientInventoryItem> items { get; set; }
			public System.Action<ClientInventoryItem, int> okAction { get; set; }
			public string okButtonText { get; set; }

			public void SetShowCountSelector(bool value)
			{
				mShowCountSelector = value;
			}

			public bool showCountSelector { get { return mShowCountSelector; } }
		}

		public GameObject itemViewPrefab;
		public Transform content;
		public Button okButton;
		public Button closeButton;
		public SelectCountSlider countSlider;

		private Data mData;
		private readonly List<InventoryItemViewBase> mViews = new List<InventoryItemViewBase>();

		public ClientInventoryItem selected { get; private set; }

		public InventoryType currentType { get { return InventoryType.Inventory; } }

		public static void ShowForChat(string submitButtonText, System.Action<ClientInventoryItem> onSubmitAction)
		{
			// Player inventory items come first and station items after them, so index 0 is the
			// player's first item whenever the player has one.
			var allItems = new List<ClientInventoryItem> { };
			allItems.AddRange(GameData.instance.inventory.itemList);
			allItems.AddRange(GameData.instance.station.StationInventory.itemList);

			var mdata = new Data
			{
				items = allItems,
				okAction = (it, count)=> {
					onSubmitAction(it);
				},
				okButtonText = submitButtonText
			};
			mdata.SetShowCountSelector(false);

			MainCanvas.Get.Show(CanvasPanelType.UniversalInventoryView, mdata);
		}

		public static void Show(Data data)
		{
			MainCanvas.Get.Show(CanvasPanelType.UniversalInventoryView, data);
		}

		public virtual void OnEnable() { }

		public virtual void OnDisable() { }

		public override void Setup(object objData)
		{
			if (!CheckInput(objData))
			{
				Debug.LogError("UniversalInventoryView - invalid data");
				return;
			}

			// The canvas manager calls Setup again on an already shown panel, so views from the
			// earlier call are destroyed first.
			ClearViews();

			mData = objData as Data;

			// The running index lets AddItemView switch on only the first view's toggle.
			var index = 0;
			foreach (var item in mData.items)
			{
				AddItemView(item, index++);
			}

			// Old listeners are removed so repeated Setup calls leave a single OK handler.
			okButton.onClick.RemoveAllListeners();
			okButton.GetComponentInChildren<Text>().text = mData.okButtonText;
			okButton.onClick.AddListener(() =>
			{
				if (mData.okAction != null)
				{
					// With no click on any item, the first item is used. For three items and no
					// selection, items[0] is passed to the slider and then sent with the slider's
					// count.
					if (selected == null && mData.items.Count > 0)
					{
						selected = mData.items[0];
						countSlider.Select(selected);
					}

					mData.okAction(selected, countSlider.count);
				}

				// The panel is destroyed even when okAction is null.
				MainCanvas.Get.Destroy(CanvasPanelType.UniversalInventoryView);
			});
			closeButton.onClick.RemoveAllListeners();
			closeButton.onClick.AddListener(OnCloseButton);

			if (!mData.showCountSelector)
			{
				countSlider.DeactivateSelf();
			}
		}

		protected void OnCloseButton()
		{
			MainCanvas.Get.Destroy(CanvasPanelType.UniversalInventoryView);
		}

		private bool CheckInput(object data)
		{
			if (data == null)
			{
				return false;
			}

			// This is an exact type check, so an instance of a class derived from Data is
			// rejected.
			if (data.GetType() != typeof(Data))
			{
				return false;
			}

			return true;
		}

		private void ClearViews()
		{
			foreach (var mView in mViews)
			{
				Destroy(mView.gameObject);
			}

			mViews.Clear();
		}

		private void AddItemView(ClientInventoryItem item, int index)
		{
			var itemView = Instantiate(itemViewPrefab);
			var viewBase = itemView.GetComponent<InventoryItemViewBase>();
			viewBase.transform.SetParent(content, false);
			// The shared ToggleGroup on content allows at most one item toggle to be on.
			viewBase.toggle.group = content.GetComponent<ToggleGroup>();
			if (index == 0)
			{
				viewBase.toggle.isOn = true;
				viewBase.toggle.Select();
			}
			viewBase.SetItem(item);
			viewBase.SetInventoryView(this);
			mViews.Add(viewBase);
		}

		/// <summary>
		/// Hook for subclasses; it runs after the selection and the slider are updated.
		/// </summary>
		protected virtual void OnItemSelected()
		{

		}

		public void SetItemDetails(ClientInventoryItem item)
		{
			selected = item;
			countSlider.Select(selected);
			OnItemSelected();
		}
	}
}
