/*
 * Lists consumable items from GameData.instance.consumables as views under content by overriding
 * the add, remove, update and data hooks of BaseListView. UpdateViews and UpdateActions run on
 * enable, and the view listens for Events.ConsumablePurchased while it is enabled. Selection is
 * kept in selected, and subclasses react to it through UpdateActions. Items are matched by id.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Space;
using Nebula.Mmo.Games;
using ServerClientCommon;

namespace Nebula.UI.Base
{
    public class ConsumableViewBase : BaseListView<ConsumableItemView, ConsumableItem>
    {
        public Transform content;
        public GameObject consumableItemViewPrefab;

        public ConsumableItem selected { get; private set; }
        public virtual void OnEnable()
        {
            Events.ConsumablePurchased += Events_ConsumablePurchased;
            UpdateViews();
            UpdateActions();
        }

        public virtual void OnDisable()
        {
            Events.ConsumablePurchased -= Events_ConsumablePurchased;
        }

        void Events_ConsumablePurchased(bool status)
        {
            // Closes the wait panel on any result but logs a message only on success.
            MainCanvas.Get.Destroy(CanvasPanelType.WaitView);
			if(status)
			{
                MainCanvas.Get.logView.Add(this.ResourceString("s_purchase_success"));
			}
        }

        protected override void AddView(ConsumableItem data)
        {
            var vGo = Instantiate(consumableItemViewPrefab) as global::UnityEngine.GameObject;
            var vView = vGo.GetComponent<ConsumableItemView>();
            vView.SetItem(data);
            vGo.transform.SetParent(content, false);
            vView.SetParent(this);

            // The toggle is looked up among the children because it may not sit on the root
            // object.
            Toggle vToggle = vGo.GetComponentInChildren<Toggle>();

            vToggle.group = content.GetComponent<ToggleGroup>();
            mViews.Add(vView);
        }

        protected override void RemoveView(ConsumableItem data)
        {
            int vIndex = mViews.FindIndex(v => IsEqual(data, v.data));
            if (vIndex >= 0)
            {
                var vView = mViews[vIndex];
                mViews.RemoveAt(vIndex);
                Destroy(vView.gameObject);
                // When the removed item is the one selected, the selection is cleared so actions
                // don't point at a destroyed row.
                if(IsEqual(data, selected))
                {
                    Select(null);
                }
            }
        }

        protected override void UpdateView(ConsumableItem data)
        {
            var vView = mViews.Find(v => IsEqual(data, v.data));
            if (vView)
            {
                vView.SetItem(data);
            }
        }

        protected override void UpdateDataList()
        {
            // The list is reset first so each call rebuilds it from the dictionary values without
            // duplicates.
            InitDataList();

            foreach (var kvp in GameData.instance.consumables.items)
            {
                dataList.Add(kvp.Value);
            }
        }

        protected override bool IsEqual(ConsumableItem first, ConsumableItem second)
        {
            // A null on either side never matches, so a null selection never triggers the clear in
            // RemoveView.
            if (first == null || second == null)
            {
                return false;
            }

            return first.id == second.id;
        }

        public virtual void Select(ConsumableItem item)
        {
            selected = item;

            UpdateActions();
        }


        protected virtual void UpdateActions()
        {
        }
    }
}
