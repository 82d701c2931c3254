/*
 * Lists the items the player offers for sale, one instantiated row per store item, under a
 * used/maximum slot counter. Enabling the view loads a localized label, subscribes to store
 * updates, shows a wait panel, requests the store and starts a ten-second refresh loop. A store
 * update rebuilds the rows and then removes the wait panel. UpdateViews matches
 * GameData.instance.store.storeItems to the rows by storeItemID, queues add, update and remove
 * changes, and then applies them. SetDetails records the selected item and lets subclasses refresh
 * their actions.
 */
using Nebula.Client.Store;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using Nebula.Unity;
using Nebula.Mmo.Games;

namespace Nebula.UI.Base
{
    public class MyStoreViewBase : MonoBehaviour
    {
        public GameObject storeItemViewPrefab;

        public Transform content;

        public StoreItem selected { get; private set; }

        public Text storeItemCount;

        /// <summary>
        /// Guards LoadResources so the label is looked up once per component rather than on every
        /// enable.
        /// </summary>
        private bool mResourceLoaded;
        private string mStrResYouAreSell;

        private readonly List<StoreItemView> mViews = new List<StoreItemView>();
        private readonly List<ObjectChange<StoreItem>> mChanges = new List<ObjectChange<StoreItem>>();

        private void LoadResources()
        {
            if (!mResourceLoaded)
            {
                mResourceLoaded = true;
                mStrResYouAreSell = this.ResourceString("you_sell");
            }
        }

        public virtual void OnEnable()
        {
            LoadResources();

            Events.PlayerStoreUpdated += Events_PlayerStoreUpdated;

            WaitView.Create(null, 0.1f, 10f);
            SelectCharacterGame.Instance().GetPlayerStore();

            // Starts the periodic refresh; OnDisable stops it, so only one loop runs per enable.
            StartCoroutine(CorUpdate());
        }

        public virtual void OnDisable()
        {
            Events.PlayerStoreUpdated -= Events_PlayerStoreUpdated;

            StopAllCoroutines();
        }

        private void Events_PlayerStoreUpdated()
        {
            UpdateViews();
            // The wait panel is removed only after the rows have been rebuilt.
            Game.Space.Singleton<MainCanvas>.Get.Destroy(CanvasPanelType.WaitView);
        }

        private IEnumerator CorUpdate()
        {
            while (true)
            {
                // Redraws from GameData.instance every 10 seconds without sending a new request,
                // so it only shows data already received.
                yield return new WaitForSeconds(10f);
                UpdateViews();
            }
        }

        /// <summary>
        /// Handles the updated view.
        /// </summary>
        public void UpdateViews()
        {
            mChanges.Clear();

            int slotsUsed = GameData.instance.store.slotsUSed;
            int maxSlots = GameData.instance.store.maxSlots;

            // The counter turns red once the store is full or over its limit: 3/10 is green, while
            // 10/10 and 12/10 are red. Only the fraction is colored; the you_sell string comes
            // before it.
            string storeItemsColor = "green";
            if (slotsUsed >= maxSlots)
            {
                storeItemsColor = "red";
            }
            storeItemCount.text = string.Format("{0} {1}", mStrResYouAreSell, string.Format("{0}/{1}", slotsUsed, maxSlots).Color(storeItemsColor));

            foreach (var pair in GameData.instance.store.storeItems)
            {
                if (ContainsView(pair.Value))
                {
                    mChanges.Add(new ObjectChange<StoreItem>
                    {
                        ChangeType = ChangeType.UPDATE,
                        TargetObject = pair.Value
                    });
                }
                else
                {
                    // ChangeType is left at its default; HandleChanges adds a row only if that
                    // default is ADD.
                    mChanges.Add(new ObjectChange<StoreItem>
                    {
                        TargetObject = pair.Value
                    });
                }
            }

            // Rows whose storeItemID is no longer a key in storeItems are queued for removal.
            // Removal waits for HandleChanges because Remove edits mViews, which is being
            // enumerated here.
            foreach (StoreItemView view in mViews)
            {
                if (!GameData.instance.store.storeItems.ContainsKey(view.item.storeItemID))
                {
                    mChanges.Add(new ObjectChange<StoreItem>
                    {
                        ChangeType = ChangeType.REMOVE,
                        TargetObject = view.item
                    });
                }
            }

            HandleChanges();
        }

        private void HandleChanges()
        {
            foreach (var change in mChanges)
            {
                switch (change.ChangeType)
                {
                case ChangeType.ADD:
                    Add(change);
                    break;
                case ChangeType.REMOVE:
                    Remove(change);
                    break;
                case ChangeType.UPDATE:
                    UpdateChange(change);
                    break;
                }
            }
        }

        private void Add(ObjectChange<StoreItem> change)
        {
            GameObject obj = Instantiate(storeItemViewPrefab);
            StoreItemView newView = obj.GetComponent<StoreItemView>();
            newView.SetStore(this);
            newView.SetItem(change.TargetObject);
            newView.transform.SetParent(content, false);
            // Joining the content's ToggleGroup keeps at most one item row on.
            newView.selectToggle.group = content.GetComponent<ToggleGroup>();

            mViews.Add(newView);
        }

        private void Remove(ObjectChange<StoreItem> change)
        {
            // Matches by storeItemID; nothing happens if no row has that id.
            var index = mViews.FindIndex(v => v.item.storeItemID == change.TargetObject.storeItemID);
            if (index >= 0)
            {
                StoreItemView view = mViews[index];

                mViews.RemoveAt(index);

                Destroy(view.gameObject);
            }
        }

        private void UpdateChange(ObjectChange<StoreItem> change)
        {
            var index = mViews.FindIndex(v => v.item.storeItemID == change.TargetObject.storeItemID);
            if (index >= 0)
            {
                mViews[index].SetItem(change.TargetObject);
            }
        }

        private bool ContainsView(StoreItem item)
        {
            var index = mViews.FindIndex(v => v.item.storeItemID == item.storeItemID);
            return index >= 0;
        }

        protected virtual void UpdateActions()
        {
        }

        /// <summary>
        /// Public so item rows can report a selection; each call reruns UpdateActions.
        /// </summary>
        public virtual void SetDetails(StoreItem item)
        {
            selected = item;
            UpdateActions();
        }
    }
}
