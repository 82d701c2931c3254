/*
 * One attachment slot on a mail-writing view. Clicking an empty slot opens an inventory picker
 * listing station items that are neither bound nor already attached, and confirming there calls
 * Select. Select records the item and count in the parent view's attachment collection and shows
 * its sprites and count. Clicking a filled slot clears it and removes the item from that
 * collection. On enable, the slot drops its selection if the station inventory no longer holds
 * that item in the same count.
 */
namespace Nebula.UI
{
    using System;
    using System.Collections.Generic;
    using Client.Inventory;
    using Game.Space;
    using UI.Base;
    using UnityEngine;
    using UnityEngine.UI;

    public class AttachItemView : MonoBehaviour
    {
        public Button button;
        public Image colorImage;
        public Image iconImage;
        public Text countText;
        public ClientInventoryItem selected { get; private set; }
        WriteMailMessageViewBase mParentView;
        /// <summary>
        /// Makes LoadResources look up the attach label only once, on the first click that opens
        /// the picker.
        /// </summary>
        bool mResourceLoaded;
        string mStrAttach;

        void LoadResources()
        {
            if (mResourceLoaded)
                return;

            mResourceLoaded = true;
            mStrAttach = this.ResourceString("m_str_attach");
        }

        public void OnEnable()
        {
            CheckSelected();
            // Listeners are cleared before adding so that repeated enables do not stack several
            // click handlers on the button.
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(OnButtonClick);
        }

        public void OnButtonClick()
        {
            // A filled slot acts as a clear button rather than reopening the picker.
            if (selected != null)
            {
                ResetSelected();
                return;
            }
            LoadResources();
            UniversalInventoryViewBase.Show(new UniversalInventoryViewBase.Data
            {
                items = FilterItemList(),
                okButtonText = mStrAttach,
                okAction = Select
            });
        }

        List<ClientInventoryItem> FilterItemList()
        {
            CacheParentView();
            var list = new List<ClientInventoryItem>();
            // Items already in the parent's attachment collection, matched by object id, are left
            // out so two slots cannot attach the same item.
            foreach (var item in GameData.instance.station.StationInventory.itemList)
                if (!mParentView.attachedItems.HasItem(item) && !item.Object.binded)
                {
                    list.Add(item);
                }
            return list;
        }
        void CheckSelected()
        {
            // The count is compared as well. If 5 were selected but the inventory now holds 3, the
            // slot is reset even though the item still exists.
            if (selected != null &&
                (!GameData.instance.station.StationInventory.HasItem(selected.Object.Type, selected.Object.Id) ||
                 GameData.instance.station.StationInventory.ItemCount(selected.Object.Type, selected.Object.Id) != selected.Count))
                ResetSelected();
        }

        public void ResetSelected()
        {
            CacheParentView();
            // Unity's bool conversion treats a missing or destroyed parent as false, so the
            // collection is skipped but the slot still clears its own display.
            if (selected != null && mParentView)
                mParentView.attachedItems.RemoveItem(selected);
            selected = null;
            colorImage.overrideSprite = Singleton<NRes>.Get.sprites.TransparentSprite();
            iconImage.overrideSprite = Singleton<NRes>.Get.sprites.TransparentSprite();
            countText.text = string.Empty;
        }

        void CacheParentView()
        {
            // The upward search runs only while the cached parent is missing or destroyed.
            if (!mParentView)
                mParentView = GetComponentInParent<WriteMailMessageViewBase>();
        }

        void Select(ClientInventoryItem item, Int32 count)
        {
            if (item == null)
                return;
            CacheParentView();
            selected = item;
            // AddItem ignores an id that is already present, so the slot can show an item the
            // collection did not add again.
            if (selected != null && mParentView)
                mParentView.attachedItems.AddItem(selected, count);
            colorImage.overrideSprite = Singleton<NRes>.Get.sprites.SpriteColor(item.Object);
            iconImage.overrideSprite = Singleton<NRes>.Get.sprites.SpriteForItem(item.Object);
            countText.text = count.ToString();
        }
    }
}
