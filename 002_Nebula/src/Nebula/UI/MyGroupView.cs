/*
 * Shows the player's cooperative group as up to four GroupMemberView rows, plus a visibility
 * button. UpdateGroup copies the group's members, sorts them by characterID, fills the first rows
 * and hides unused ones, then refreshes the button. It runs on enable, on the group-updated and
 * group-removed events, and every UPdATE_INTERVAL seconds from Update.
 */
namespace Nebula.UI
{
    using Game;

    using UnityEngine;
    using System.Collections.Generic;

    using Nebula.Client;
    using Nebula.Mmo.Games;

    public class MyGroupView : MonoBehaviour
    {
        /// <summary>
        /// Seconds between periodic refreshes; health and level are only read during a refresh, so
        /// they can be up to this old.
        /// </summary>
        const float UPdATE_INTERVAL = 5f;

        public GroupMemberView[]  memberViews;

        public ToggleGroupVisibilityButton toggleVisibilityButton;

        /// <summary>
        /// Starting at the full interval means the first timed refresh comes five seconds after
        /// creation; OnEnable has already refreshed once.
        /// </summary>
        float mTimer = UPdATE_INTERVAL;

        void OnEnable()
        {
            Events.CooperativeGroupUpdated += Events_CooperativeGroupUpdated;
            Events.GroupRemoved += Events_GroupRemoved;
            UpdateGroup();
        }

        void OnDisable()
        {
            Events.CooperativeGroupUpdated -= Events_CooperativeGroupUpdated;
            Events.GroupRemoved -= Events_GroupRemoved;
        }

        void Events_CooperativeGroupUpdated(Group obj)
        {
            UpdateGroup();
        }

        void Events_GroupRemoved()
        {
            UpdateGroup();
        }

        void UpdateGroup()
        {
            var memberList = GetMemberList();

            // Four slots are fixed, so memberViews needs at least four entries, and members past
            // the fourth are not shown. For example, with 2 members, slots 0–1 are filled and
            // slots 2–3 are hidden.
            for (int i = 0; i < 4; ++i)
            {
                if (i < memberList.Count)
                {
                    if (!memberViews[i].gameObject.activeSelf)
                        memberViews[i].gameObject.SetActive(true);

                    memberViews[i].SetMember(memberList[i]);
                }
                else if (memberViews[i].gameObject.activeSelf)
                {
                    memberViews[i].gameObject.SetActive(false);
                }
            }

            // The visibility button is shown after every refresh, even when no member rows are
            // filled.
            if (!toggleVisibilityButton.gameObject.activeSelf)
                toggleVisibilityButton.gameObject.SetActive(true);

            toggleVisibilityButton.UpdateButton();
        }

        List<GroupMember> GetMemberList ()
        {
            var result = new List<GroupMember>();

            foreach(var member in GameData.instance.group.members)
            {
                result.Add(member.Value);
            }

            // Sorting by characterID keeps each member in the same slot across refreshes, whatever
            // order the group's dictionary returns.
            result.Sort((x, y) => x.characterID.CompareTo(y.characterID));
            return result;
        }

        /// <summary>
        /// Counts down by frame time; for example, at 60 frames per second about 300 frames pass
        /// between refreshes.
        /// </summary>
        void Update()
        {
            mTimer -= Time.deltaTime;
            if (mTimer <= 0f)
            {
                mTimer = UPdATE_INTERVAL;
                UpdateGroup();
            }
        }

    }

}
