/*
 * Keeps a list of found coalitions in sync with the guild dictionary in GameData and tracks which
 * one the user has selected. While enabled, it listens for search results and guild updates and
 * requests a fresh search. Each search result is turned into a list of add, update and remove
 * changes by comparing guild ids with the existing row views. Those changes are then applied, and
 * the UpdateActions hook runs with the current selection so subclasses can refresh their buttons.
 */
using Nebula.Client.Guilds;
using Nebula.Mmo.Games;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Nebula.UI.Base
{
    public class FindCoalitionViewBase : MonoBehaviour
    {
        /// <summary>
        /// Parent transform for the row views; it must carry a ToggleGroup.
        /// </summary>
        public Transform content;

        public GameObject foundedCoalitionViewPrefab;

        FoundedGuild mSelected = null;
        public FoundedGuild selected { get { return mSelected; } }

        /// <summary>
        /// Reused change list, cleared at the start of each refresh.
        /// </summary>
        readonly List<ObjectChange<FoundedGuild>> mChanges = new List<ObjectChange<FoundedGuild>>();

        /// <summary>
        /// One row view per shown coalition, matched to guilds by id.
        /// </summary>
        readonly List<FoundedCoalitionView> mViews = new List<FoundedCoalitionView>();

        /// <summary>
        /// Subscribes before requesting the search, so the result event cannot arrive before a
        /// handler is attached.
        /// </summary>
        public virtual void OnEnable()
        {
            Events.FindGuildsReceived += Events_FindGuildsReceived;
            Events.GuildUpdate += Events_GuildUpdate;

            // The search result arrives later through FindGuildsReceived, which rebuilds the rows.
            SelectCharacterGame.Instance().FindGuilds();
        }

        /// <summary>
        /// Unsubscribes both handlers so a disabled view does not react to later events.
        /// </summary>
        public virtual void OnDisable()
        {
            Events.FindGuildsReceived -= Events_FindGuildsReceived;
            Events.GuildUpdate -= Events_GuildUpdate;
        }

        private void Events_FindGuildsReceived()
        {
            UpdateViews();
        }

        private void Events_GuildUpdate()
        {
            UpdateActions(mSelected);
        }

        /// <summary>
        /// Hook for subclasses to refresh controls for the selected coalition; it can receive null
        /// when nothing is selected.
        /// </summary>
        protected virtual void UpdateActions(FoundedGuild foundedGuild)
        {
        }

        /// <summary>
        /// All changes are collected before any are applied. HandleChanges adds to and removes from
        /// mViews, and doing that inside the loop over mViews below would modify the list while it
        /// is being enumerated.
        /// </summary>
        private void UpdateViews()
        {
            mChanges.Clear();

            Dictionary<string, FoundedGuild> guilds = GameData.instance.foundedGuilds.guilds;
            foreach (KeyValuePair<string, FoundedGuild> kvp in guilds)
            {
                if (HasView(kvp.Value))
                {
                    mChanges.Add(new ObjectChange<FoundedGuild>() { ChangeType = ChangeType.UPDATE, TargetObject = kvp.Value });
                }
                else
                {
                    // A new entry keeps the default ChangeType; only the ADD case in HandleChanges
                    // creates a view for it.
                    mChanges.Add(new ObjectChange<FoundedGuild>() { TargetObject = kvp.Value });
                }
            }

            foreach (FoundedCoalitionView view in mViews)
            {
                // A view whose coalition id is no longer a key in the dictionary is scheduled for
                // removal.
                if (!guilds.ContainsKey(view.coalition.id))
                {
                    mChanges.Add(new ObjectChange<FoundedGuild>() { ChangeType = ChangeType.REMOVE, TargetObject = view.coalition });
                }
            }

            HandleChanges();

            UpdateActions(mSelected);
        }

        private void HandleChanges()
        {
            foreach (ObjectChange<FoundedGuild> change in mChanges)
            {
                switch (change.ChangeType)
                {
                    case ChangeType.ADD:
                        AddCoalition(change.TargetObject);
                        break;
                    case ChangeType.REMOVE:
                        RemoveCoalition(change.TargetObject);
                        break;
                    case ChangeType.UPDATE:
                        UpdateCoalition(change.TargetObject);
                        break;
                }
            }
        }

        private void AddCoalition(FoundedGuild coalition)
        {
            // Creates a row from the prefab and keeps its local layout under content, because
            // SetParent is called with false. The row joins the content's ToggleGroup and gets a
            // back-reference to this view.
            GameObject _friendViewLayoutGameObject = Instantiate(foundedCoalitionViewPrefab);
            FoundedCoalitionView view = _friendViewLayoutGameObject.GetComponent<FoundedCoalitionView>();
            _friendViewLayoutGameObject.transform.SetParent(content, false);
            _friendViewLayoutGameObject.GetComponent<Toggle>().group = content.GetComponent<ToggleGroup>();
            view.SetCoalition(coalition);
            view.SetCoalitionView(this);
            mViews.Add(view);
        }

        private void RemoveCoalition(FoundedGuild coalition)
        {
            // Rows are matched by coalition id, not by reference. An id with no row is ignored.
            int findIndex = mViews.FindIndex((FoundedCoalitionView v) => { return v.coalition.id == coalition.id; });

            if (findIndex >= 0)
            {
                FoundedCoalitionView view = mViews[findIndex];

                mViews.RemoveAt(findIndex);

                Destroy(view.gameObject);
            }
        }

        private void UpdateCoalition(FoundedGuild coalition)
        {
            FoundedCoalitionView view = mViews.Find((FoundedCoalitionView v) => { return v.coalition.id == coalition.id; });
            if (view)
            {
                view.SetCoalition(coalition);
            }
        }

        private bool HasView(FoundedGuild coalition)
        {
            return mViews.Find((FoundedCoalitionView v) => { return v.coalition.id == coalition.id; }) != null;
        }

        /// <summary>
        /// Called with the coalition the user picked. It stores the choice and lets the subclass
        /// update its actions.
        /// </summary>
        public void Select(FoundedGuild coalition)
        {
            mSelected = coalition;
            UpdateActions(mSelected);
        }
    }
}
