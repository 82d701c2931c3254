/*
 * Lists groups found by a search, one row per group with member slots and a request button.
 * Enabling subscribes to the result event and starts a search. Each update rebuilds the data list
 * from GameData, and the base list then adds, updates or removes rows, matching groups by groupID.
 * Disabling unsubscribes.
 */
using Nebula.Client.Groups;
using Nebula.Mmo.Games;
using UnityEngine;
using UnityEngine.UI;

namespace Nebula.UI
{
	public class FoundedGroupView : MonoBehaviour, IDataView<FoundedGroup>
	{
		public FoundedMemberView[] foundedMemberViews;
		public Button requestButton;
		private FoundedGroup mGroup;
		
		public FoundedGroup data { get { return mGroup; } }
		
		/// <summary>
		/// Fills member slots in dictionary order up to the slot count, skips members beyond it,
		/// and clears the slots left over.
		/// </summary>
		public void SetGroup(FoundedGroup group)
		{
			mGroup = group;
			int i = 0;
			foreach (var pair in group.members)
			{
				if (i < foundedMemberViews.Length)
				{
					foundedMemberViews[i].SetMember(pair.Value);
					i++;
				}

				for (int j = i; j < foundedMemberViews.Length; j++)
				{
					foundedMemberViews[j].SetMember(null);	
				}

				// Old listeners are removed so a reused row requests only the group it now shows;
				// the closure captures that group's id.
				requestButton.onClick.RemoveAllListeners();
				requestButton.onClick.AddListener(() =>
				{
					SelectCharacterGame.Instance().RequestToFoundedGroup(group.groupID);
				});
			}
		}
	}

	public class FindGroupsView : BaseListView<FoundedGroupView, FoundedGroup>
	{
		public GameObject foundedGroupViewPrefab;

		public Transform content;

		private void OnEnable()
		{
			Events.SearchGroupResultUpdated += Events_SearchGroupResultUpdated;
			SelectCharacterGame.Instance().FindGroups();
		}

		private void OnDisable()
		{
			Events.SearchGroupResultUpdated -= Events_SearchGroupResultUpdated;
		}

		private void Events_SearchGroupResultUpdated()
		{
			UpdateViews();
		}

		protected override bool IsEqual(FoundedGroup first, FoundedGroup second)
		{
			return first.groupID == second.groupID;
		}

		protected override void AddView(FoundedGroup data)
		{
			GameObject viewObj = Instantiate(foundedGroupViewPrefab);
			FoundedGroupView view = viewObj.GetComponent<FoundedGroupView>();
			view.SetGroup(data);
			viewObj.transform.SetParent(content, false);
			mViews.Add(view);
		}

		protected override void RemoveView(FoundedGroup data)
		{
			// Rows that are not found are ignored. A found row leaves the list before its object
			// is destroyed.
			int idx = mViews.FindIndex((v) => IsEqual(v.data, data));
			if (idx >= 0)
			{
				FoundedGroupView view = mViews[idx];
				mViews.RemoveAt(idx);
				Destroy(view.gameObject);
			}
		}

		protected override void UpdateView(FoundedGroup data)
		{
			FoundedGroupView view = mViews.Find((v) => IsEqual(v.data, data));
			// Find returns null for an unknown group, so updates for groups without a row do
			// nothing.
			if (view)
			{
				view.SetGroup(data);
			}
		}

		protected override void UpdateDataList()
		{
			// The data list is rebuilt from GameData's found groups on every update rather than
			// patched.
			InitDataList();
			foreach (var pair in GameData.instance.foundedGroups.groups)
			{
				dataList.Add(pair.Value);
			}
		}
	}
}
