/*
 * Holds a world chest on the client, keeping the list of inventory items it contains and showing
 * or hiding its Chest view component to match. Create adds and initialises that component, and
 * SetItems only acts on the view after Create has run. SetItems replaces the whole list and
 * toggles the component's children and UI. RemoveItem takes out a single entry, and the chest's
 * icon shows only while items remain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using Nebula.Chat;
using Nebula.Client.Inventory;
using Nebula.UI;
using UnityEngine;
using UnityEngine.Events;

namespace Nebula.Mmo.Items
{
    public class ChestItem:Item,IInventoryItemsSource
    {
        /// <summary>
        /// Stays null until Create runs. SetItems tests it through Unity's bool conversion, which
        /// is also false once the component has been destroyed.
        /// </summary>
        Chest _component;
        List<ClientInventoryItem> items = new List<ClientInventoryItem>();

        public ChestItem(string id, byte type, Games.NetworkGame game, string name, object[] inComponents, float size, int subZone) : base(id, type, game, name, inComponents, size, subZone)
        {
        }

		public override void Create (GameObject obj)
		{
            base.Create(obj);

            _component=View.AddComponent<Chest>();
            _component.Initialize(Game,this);
		}

	    /// <summary>
	    /// A chest never counts as belonging to the local player.
	    /// </summary>
	    public override bool IsMine
	    {
	        get { return false; }
	    }
	    public override BaseSpaceObject Component
	    {
	        get { return _component; }
	    }
	    public override void AdditionalUpdate()
	    {
	       
	    }

        public List<ClientInventoryItem> Items
        {
            get { return items; }
        }
        /// <summary>
        /// Stores the given list reference rather than a copy. An empty list hides active children
        /// and destroys the UI. A non-empty one shows inactive children and calls CreateUI.
        /// </summary>
        public void SetItems(List<ClientInventoryItem> newItems)
        {
            items = newItems;
            Debug.Log(("Chest.SetItems(): "+items.Count).Color("silver"));
            if (items.Count == 0)
            {
                if ((bool)_component)
                {
                    if (_component.ChildrensActive)
                    {
                        _component.DeactivateChildrens();
                    }
                    _component.DestroyUI();
                }
            }
            else
            {
                if ((bool) _component)
                {
                    if (!_component.ChildrensActive)
                    {
                        _component.ActivateChildrens();
                    }
                    _component.CreateUI();
                }
            }
        }

        public bool RemoveItem(string itemId)
        {
            // Matches on the wrapped object's Id and removes only the first match. Unlike
            // SetItems, it leaves the view and UI untouched.
            int index = items.FindIndex(it => it.Object.Id == itemId);
            if (index >= 0)
            {
                items.RemoveAt(index);
                Debug.Log(("Chest.RemoveItem(): item removed successfully").Color("silver"));
                return true;
            }
            Debug.Log(("Chest.RemoveItem(): item not found").Color("silver"));
            return false;
        }

        public ItemType SourceType => Type.toItemType();

        public override ObjectInfoType InfoType
	    {
	        get
	        {
	            return ObjectInfoType.Chest;
	        }
	    }
	    public override string Description
	    {
	        get { return string.Empty; }
	    }

        public override bool CheckIconVisibility()
        {
            bool visible = base.CheckIconVisibility();
            // The icon needs both the base check and at least one item. For example, a chest
            // emptied through SetItems reports false even when the base check passes.
            return visible && items != null && items.Count > 0;
        }

        /// <summary>
        /// Explicit interface member that forwards to the item's own Id.
        /// </summary>
        string IInventoryItemsSource.Id => Id;
    }
}
