/*
 * Shows the auction listing as a list of item views under content and keeps it in step with
 * GameData.instance.auction.items. OnEnable subscribes to Events.AuctionUpdated, shows a wait
 * panel and asks the server for the current page. When the update event arrives, the view rebuilds
 * its rows, refreshes subclass actions and closes the wait panel. A coroutine also rebuilds the
 * rows every 10 seconds while enabled. UpdateViews collects ObjectChange entries keyed by
 * storeItemId, and HandleChanges then adds, updates or destroys views from that list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Game.Space;
using Nebula.Client;
using AuctionItem = Nebula.Client.Auction.AuctionItem;

namespace Nebula.UI.Base
{
    public class AuctionViewBase : MonoBehaviour
    {
        public GameObject auctionItemViewPrefab;
        public Transform content;

        /// <summary>
        /// Set only through SetDetails, which subclasses can override.
        /// </summary>
        public AuctionItem selected { get; private set; }
        /// <summary>
        /// One view per listed item, matched by storeItemId.
        /// </summary>
        readonly List<AuctionItemView> mViews = new List<AuctionItemView>();
        /// <summary>
        /// Scratch list refilled by each UpdateViews call and read by HandleChanges.
        /// </summary>
        readonly List<ObjectChange<AuctionItem>> mChanges = new List<ObjectChange<AuctionItem>>();

        public virtual void OnEnable()
        {
            // Subscribes before the page request so that the reply's update event has a handler.
            Events.AuctionUpdated += Events_AuctionUpdated;
            WaitView.Create(() => { }, 0.1f, 10.0f);
            Mmo.Games.SelectCharacterGame.Instance().GetCurrentAuctionPage(GameData.instance.auction.filtersChanged);

            StartCoroutine(CorUpdate());
        }

        public virtual void OnDisable()
        {
            Events.AuctionUpdated -= Events_AuctionUpdated;

            // Stops the 10-second refresh loop, which OnEnable starts again.
            StopAllCoroutines();
        }

        void Events_AuctionUpdated()
        {
            GameData.instance.auction.ResetChanged();

            // Views are rebuilt before UpdateActions so that subclass buttons see the refreshed
            // list.
            UpdateViews();
            UpdateActions();
            MainCanvas.Get.Destroy(CanvasPanelType.WaitView);
        }

        IEnumerator CorUpdate()
        {
            while(true)
            {
                yield return new WaitForSeconds(10.0f);
                UpdateViews();
            }
        }

        protected virtual void UpdateActions()
        {
        }

        /// <summary>
        /// The full change list is built before any change is applied, so the REMOVE scan checks
        /// the views as they stood before this call.
        /// </summary>
        public void UpdateViews()
        {
            mChanges.Clear();

            // Sorts by time in descending order, so items with times 9 and 5 end up as 9 then 5.
            // New views are appended to content, so this order only decides where newly added rows
            // go.
            GameData.instance.auction.items.Sort(delegate(AuctionItem x, AuctionItem y) {

                if(x.time > y.time) {

                    return -1;

                }
                else if(x.time < y.time) {

                    return 1;

                }
                else {

                    return 0;

                }

            });

            foreach(AuctionItem item in GameData.instance.auction.items)
            {
                if(ContainsView(item))
                {
                    mChanges.Add(new ObjectChange<AuctionItem> { ChangeType = ChangeType.UPDATE, TargetObject = item});
                }
                else
                {
                    // ChangeType is left at its default value here, unlike the UPDATE entry above.
                    mChanges.Add(new ObjectChange<AuctionItem> { TargetObject = item });
                }
            }

            foreach(AuctionItemView view in mViews)
            {
                // A view whose item is no longer in the data list gets a REMOVE entry holding the
                // view's own item.
                int index = GameData.instance.auction.items.FindIndex(it => it.storeItemId == view.item.storeItemId);
                if(index < 0)
                {
                    mChanges.Add(new ObjectChange<AuctionItem> { ChangeType = ChangeType.REMOVE, TargetObject = view.item });
                }
            }

            HandleChanges();
        }

        void HandleChanges()
        {
            foreach(ObjectChange<AuctionItem> change in mChanges)
            {
                switch(change.ChangeType)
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

        void Add(ObjectChange<AuctionItem> change)
        {
            var vGo = Instantiate(auctionItemViewPrefab) as global::UnityEngine.GameObject;
            var vView = vGo.GetComponent<AuctionItemView>();
            vView.SetAuction(this);
            vView.SetItem(change.TargetObject);
            // false keeps the prefab's local layout instead of its world position.
            vView.transform.SetParent(content, false);
            // Putting every row in content's ToggleGroup lets only one row be selected at a time.
            vView.selectToggle.group = content.GetComponent<ToggleGroup>();
            mViews.Add(vView);
        }

        void Remove(ObjectChange<AuctionItem> change)
        {
            int vIndex = mViews.FindIndex(v => v.item.storeItemId == change.TargetObject.storeItemId);
            if(vIndex >= 0)
            {
                var vView = mViews[vIndex];
                mViews.RemoveAt(vIndex);
                Destroy(vView.gameObject);
            }
        }

        void UpdateChange(ObjectChange<AuctionItem> change)
        {
            int vIndex = mViews.FindIndex(v => v.item.storeItemId == change.TargetObject.storeItemId);
            if(vIndex >= 0)
            {
                var vView = mViews[vIndex];
                vView.SetItem(change.TargetObject);
            }
        }

        bool ContainsView(AuctionItem item)
        {
            int vIndex = mViews.FindIndex(v => v.item.storeItemId == item.storeItemId);
            return vIndex >= 0;
        }

        public virtual void SetDetails(AuctionItem item)
        {
            selected = item;

            UpdateActions();
        }
    }
}
