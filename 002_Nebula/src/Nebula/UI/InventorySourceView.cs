using System.Collections.Generic;
using Nebula.Client.Inventory;
using Nebula.Mmo.Games;
using Nebula.Mmo.Items;
using UnityEngine;

namespace Nebula.UI
{
    /// <summary>
    /// The content of a chest or an asteroid the player collects from, one row per stack. Shown
    /// with the source object (an asteroid is opened first: its content comes with the server's
    /// reply); selecting a row takes that stack into the ship's cargo, and the server's reply
    /// updates the source and this list. The view closes when the source is empty.
    /// </summary>
    public class InventorySourceView : BaseView
    {
        public GameObject itemViewPrefab;
        public Transform content;

        private IInventoryItemsSource mSource;
        private readonly List<InventoryItemSourceView> mViews = new List<InventoryItemSourceView>();

        public override void Setup(object objData)
        {
            mSource = objData as IInventoryItemsSource;
            if (mSource is AsteroidItem)
            {
                ClearViews();
                NetworkGame.Instance().MoveAsteroidToInventory(mSource.Id);
                return;
            }
            UpdateInventory();
        }

        private void OnEnable()
        {
            Events.ContainerContentUpdated += OnContainerContentUpdated;
        }

        private void OnDisable()
        {
            Events.ContainerContentUpdated -= OnContainerContentUpdated;
        }

        private void OnContainerContentUpdated(byte type, string id)
        {
            if (mSource != null && (byte)mSource.SourceType == type && mSource.Id == id)
            {
                UpdateInventory();
            }
        }

        /// <summary>
        /// Rebuilds the rows from the source's current content.
        /// </summary>
        public void UpdateInventory()
        {
            ClearViews();
            if (mSource == null || mSource.Items == null || mSource.Items.Count == 0)
            {
                MainCanvas.Get.Destroy(CanvasPanelType.InventorySourceView);
                return;
            }
            foreach (var item in mSource.Items)
            {
                var view = Instantiate(itemViewPrefab).GetComponent<InventoryItemSourceView>();
                view.transform.SetParent(content, false);
                view.SetContainer(this);
                view.SetItem(item);
                mViews.Add(view);
            }
        }

        private void ClearViews()
        {
            foreach (var view in mViews)
            {
                if (view)
                {
                    Destroy(view.gameObject);
                }
            }
            mViews.Clear();
        }

        /// <summary>
        /// Asks the server to move the stack from the source into the ship's cargo.
        /// </summary>
        public void Select(ClientInventoryItem item)
        {
            if (mSource != null && item != null)
            {
                NetworkGame.Instance().AddFromContainer(mSource.Id, mSource.SourceType, item.Object.Id);
            }
        }
    }
}
