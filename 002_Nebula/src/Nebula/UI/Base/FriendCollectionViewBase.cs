/*
 * Maintains the friend list UI on top of a generic list view, matching friends by gameRefID.
 * Enabling subscribes to FriendsUpdated and requests the friend list; each update rebuilds the
 * data list from GameData, refreshes the rows, and then calls the OnFriendSelected hook. Removing
 * the row of the selected friend clears the selection.
 */
using Nebula.Client.Friends;
using Nebula.Mmo.Games;
using UnityEngine;
using UnityEngine.UI;

namespace Nebula.UI.Base
{
    public class FriendCollectionViewBase : BaseListView<FriendView, Friend>
    {
        public GameObject friendViewPrefab;
        public Transform content;

        private Friend mSelectedFriend = null;
        public Friend selectedFriend => mSelectedFriend;

        public virtual void OnEnable()
        {
            Events.FriendsUpdated += Events_FriendsUpdated;

            // The friend list arrives later through FriendsUpdated.
            SelectCharacterGame.Instance().GetFriends();
        }

        public virtual void OnDisable()
        {
            Events.FriendsUpdated -= Events_FriendsUpdated;
        }

        private void Events_FriendsUpdated()
        {
            UpdateViews();

            OnFriendSelected();
        }

        public void SelectFriend(Friend friend)
        {
            mSelectedFriend = friend;

            OnFriendSelected();
        }

        protected virtual void OnFriendSelected()
        {
        }

        /// <summary>
        /// Two friends are the same entry when their gameRefID values match, even if they are
        /// different objects.
        /// </summary>
        protected override bool IsEqual(Friend first, Friend second)
        {
            return first.gameRefID == second.gameRefID;
        }

        /// <summary>
        /// Resets the data list, then copies in every friend from the GameData dictionary in that
        /// dictionary's enumeration order.
        /// </summary>
        protected override void UpdateDataList()
        {
            InitDataList();

            foreach (var kvp in GameData.instance.friends.friends)
            {
                dataList.Add(kvp.Value);
            }
        }

        protected override void AddView(Friend friend)
        {
            GameObject _friendViewLayoutGameObject = Instantiate(friendViewPrefab);
            FriendView view = _friendViewLayoutGameObject.GetComponent<FriendView>();
            _friendViewLayoutGameObject.transform.SetParent(content, false);
            // Rows share the content's ToggleGroup; content must carry one.
            _friendViewLayoutGameObject.GetComponent<Toggle>().group = content.GetComponent<ToggleGroup>();
            view.SetFriend(friend);
            view.SetParentView(this);
            mViews.Add(view);
        }

        protected override void RemoveView(Friend friend)
        {
            int findIndex = mViews.FindIndex((FriendView v) => { return IsEqual(v.data, friend); });

            if (findIndex >= 0)
            {
                FriendView view = mViews[findIndex];

                mViews.RemoveAt(findIndex);

                // The selected friend is dropped before the row is destroyed, so OnFriendSelected
                // runs with null.
                if (mSelectedFriend != null && mSelectedFriend.gameRefID == friend.gameRefID)
                {
                    SelectFriend(null);
                }

                Destroy(view.gameObject);
            }
        }

        protected override void UpdateView(Friend friend)
        {
            FriendView view = mViews.Find((FriendView v) => { return IsEqual(friend, v.data); });
            if (view)
            {
                view.SetFriend(friend);
            }
        }
    }
}
