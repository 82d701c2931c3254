/*
 * Keeps a list of item rows in sync with the current inventory and drives the detail and action
 * panels from the selection. UpdateInventory compares inventory items against existing rows by
 * object Id and records add, update and remove changes, which HandleChanges applies by creating,
 * refreshing or destroying row objects. Inventory, bank and credit events received between
 * OnEnable and OnDisable refresh the list only when they match the shown inventory type, after
 * which a selection whose row vanished is cleared. Switching types through ChangeInventoryType
 * rebuilds the list and clears the details.
 */
using System;
using System.Collections.Generic;
using Common;
using UnityEngine;
using Nebula.Client.Inventory;
using Nebula.UI.Base;
using UnityEngine.UI;

namespace Nebula.UI
{
    public class InventoryView : InventoryViewBase
    {
        public InventoryItemDetailView detailView;

        public InventoryActions actions;

        /// <summary>
        /// The row created by the latest add, used to select and scroll to a new item in the
        /// station list.
        /// </summary>
        private InventoryItemView lastAdded;

        /// <summary>
        /// Rows currently under content; every lookup matches rows to items by object Id only,
        /// searching linearly.
        /// </summary>
        private readonly List<InventoryItemView> mViews = new List<InventoryItemView>();

        public override void ChangeInventoryType(InventoryType type)
        {
	        // The type is stored before the refresh calls so that UpdateInventory sees the new
	        // value; a repeat call with the same type does nothing.
	        if (inventoryType != type)
	        {
		        inventoryType = type;
		        UpdateSubToggles();
		        UpdateInventory();
		        UpdateCreditsText();
		        SetItemDetails(null);
				base.ChangeInventoryType(type);
	        }
        }
		
		/// <summary>
		/// Unlike ChangeInventoryType, this only stores the type and refreshes the sub toggles,
		/// leaving rows and details as they are.
		/// </summary>
		public override void SetInventoryType(InventoryType type)
		{
			if (inventoryType != type)
			{
				inventoryType = type;
				UpdateSubToggles();
				base.SetInventoryType(type);
			}
		}

        public override void OnEnable()
        {
            Events.PlayerInventoryUpdated += Events_PlayerInventoryUpdated;
            Events.StationUpdated += Events_StationUpdated;
            Events.CreditsAdded += Events_CreditsAdded;
            Events.PlayerStoreUpdated += Events_PlayerStoreUpdated;
            UnityEvents.BankUpdated += UnityEvents_BankUpdated;
            base.OnEnable();
            UpdateInventory();
            UpdateCreditsText();
            SetupSubTogglesActions();
            UpdateSubToggles();
        }

        public override void OnDisable()
        {
            // Removes the same five handlers added in OnEnable, so a later re-enable does not
            // subscribe twice.
            Events.PlayerInventoryUpdated -= Events_PlayerInventoryUpdated;
            Events.StationUpdated -= Events_StationUpdated;
            Events.CreditsAdded -= Events_CreditsAdded;
            Events.PlayerStoreUpdated -= Events_PlayerStoreUpdated;
            UnityEvents.BankUpdated -= UnityEvents_BankUpdated;
        }

        void Events_CreditsAdded(int credits)
        {
            UpdateCreditsText();
        }

        void Events_PlayerStoreUpdated()
        {
            UpdateCreditsText();
        }

        void Events_StationUpdated()
        {
            if (inventoryType == InventoryType.STATION)
            {
                UpdateInventory();
                if (selected != null)
                {
                    int idx = mViews.FindIndex((v) => { return v.item.Object.Id == selected.Object.Id; });
                    if (idx < 0)
                    {
                        SetItemDetails(null);
                    }
                }
            }
        }

        void Events_PlayerInventoryUpdated()
        {
			// Exceptions are logged and not passed back to whoever raised the event.
			try
			{
	            if (inventoryType == InventoryType.PLAYER)
	            {
	                UpdateInventory();
					ReselectInventoryItem();
				}
			}
			catch (Exception e)
			{
				Debug.Log("Error of Event Inventory Updated");
				Debug.LogException(e);
			}
        }

		/// <summary>
		/// Clears the details when the selected item's Id no longer has a row after a refresh.
		/// </summary>
		void ReselectInventoryItem()
		{
			if (selected != null)
			{
				int idx = mViews.FindIndex((v) => { return v.item.Object.Id == selected.Object.Id; });
				if (idx < 0)
				{
					SetItemDetails(null);
				}
			}
		}

		void UnityEvents_BankUpdated()
		{
			if (inventoryType == InventoryType.BANK)
			{
				UpdateInventory();
				ReselectInventoryItem();
                OnBankUpdated();
			}
		}

        public override void UpdateInventory()
        {
            mChanges.Clear();
            foreach (var item in inventory.itemList)
            {
                if (ContainsView(item))
                {
                    mChanges.Add(new ObjectChange<ClientInventoryItem>() { ChangeType = ChangeType.UPDATE, TargetObject = item });
                }
                else
                {
                    // No ChangeType is set, so the entry carries the enum's default value; only a
                    // default of ADD makes HandleChanges build a row for it.
                    mChanges.Add(new ObjectChange<ClientInventoryItem>() { TargetObject = item });
                }
            }
            // Rows whose type and Id the inventory no longer holds are queued for removal after
            // all the adds and updates.
            foreach (var view in mViews)
            {
                if (!inventory.HasItem(view.item.Object.Type, view.item.Object.Id))
                {
                    mChanges.Add(new ObjectChange<ClientInventoryItem>() { ChangeType = ChangeType.REMOVE, TargetObject = view.item });
                }
            }
            HandleChanges();
			UpdateInventorySpace();
            // A station refresh that added rows selects the last one and scrolls to the bottom of
            // the list, since a normalized position of 0 is the bottom of a vertical ScrollRect.
            if (inventoryType == InventoryType.STATION && lastAdded)
            {
                lastAdded.SelectToggle();
                lastAdded = null;
                ScrollRect sr = content.parent.GetComponent<ScrollRect>();
                if (sr)
                {
                	sr.verticalNormalizedPosition = 0f;
                }
            }
        }

        bool ContainsView(ClientInventoryItem item)
        {
            int idx = mViews.FindIndex((v) => { return v.item.Object.Id == item.Object.Id; });
            return idx >= 0;
        }

        void HandleChanges()
        {
            foreach (var ch in mChanges)
            {
                switch (ch.ChangeType)
                {
                    case ChangeType.ADD:
                        HandleAddChange(ch);
                        break;
                    case ChangeType.REMOVE:
                        HandleRemoveChange(ch);
                        break;
                    case ChangeType.UPDATE:
                        HandleUpdateChange(ch);
                        break;
                }
            }
        }

        void HandleAddChange(ObjectChange<ClientInventoryItem> change)
        {
            GameObject item = GameObject.Instantiate(itemViewPrefab);
            InventoryItemView view = item.GetComponent<InventoryItemView>();
            // Passing false keeps the prefab's local layout instead of its world position, and
            // joining the content's ToggleGroup lets only one row be on at a time.
            view.transform.SetParent(content, false);
            view.toggle.group = content.GetComponent<ToggleGroup>();
            view.SetItem(change.TargetObject);
            view.SetInventoryView(this);
            mViews.Add(view);
			lastAdded = view;
        }

        void HandleRemoveChange(ObjectChange<ClientInventoryItem> change)
        {
            int idx = mViews.FindIndex((v) => { return v.item.Object.Id == change.TargetObject.Object.Id; });
            if (idx >= 0)
            {
                InventoryItemView view = mViews[idx];
                // The implicit Unity check skips a row that is already destroyed, but the list
                // entry is removed either way.
                if (view && view.gameObject)
                {
                    GameObject.Destroy(view.gameObject);
                }
                mViews.RemoveAt(idx);
            }
        }

        void HandleUpdateChange(ObjectChange<ClientInventoryItem> change)
        {
            int idx = mViews.FindIndex((v) => { return v.item.Object.Id == change.TargetObject.Object.Id; });
            if (idx >= 0)
            {
                mViews[idx].SetItem(change.TargetObject);
            }
        }

        /// <summary>
        /// The base call runs first, then the detail panel and the actions refresh; null is passed
        /// here whenever the selection is to be cleared.
        /// </summary>
        public override void SetItemDetails(ClientInventoryItem item)
        {
            base.SetItemDetails(item);
            detailView.SetDetail(item);
			actions.UpdateView();
        }
    } 
}
