/*
 * Shows the player's coalition as one of three panels: no coalition, a creation form, or the
 * details and member list of the existing coalition. When enabled, the view listens for guild
 * updates and requests the guild. Each update reads GameData.instance to choose the panel and, for
 * an existing coalition, refreshes the name, description, rating, open or closed status, race logo
 * and member rows. Member rows are matched to the current member list by characterID, queued as
 * add, update or remove changes, and then applied. The selected member is held here, and
 * OnUpdateMember lets subclasses react to selection and data changes.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using Nebula.Unity;

using Nebula.Client.Guilds;
using Common;

using Nebula.Mmo.Games;

namespace Nebula.UI.Base
{
    public class MyCoalitionViewBase : MonoBehaviour
    {
        /// <summary>
        /// Resource keys for the status label; Guild.opened decides which one is used.
        /// </summary>
        private const string OPENED_COALITION_TEXT_KEY = "s_opened";
        private const string CLOSED_COALITION_TEXT_KEY = "s_closed";

        public GameObject noCoalitionView;
        public GameObject createCoaltionView;
        public GameObject existingCoalitionView;
        public Transform memberContent;
        public GameObject memberPrefab;

        public Text coalitionNameText;
        public Text coalitionDescriptionText;
        public Text coalitionStatusText;
        public Text coalitionRatingValueText;

        public Image coalitionStatusImage;
        public Image coalitionRaceImage;

        /// <summary>
        /// Member picked in the list; cleared when that member's row is removed.
        /// </summary>
        private GuildMember mSelected;
        public GuildMember selected { get { return mSelected; } }

        private Resources.StringSubCache<string> m_Strings;

        /// <summary>
        /// Created on first access from the NRes strings, so the resource singleton only has to
        /// exist by the time a status label is drawn.
        /// </summary>
        private Resources.StringSubCache<string> mStrings
        {
            get
            {
                if (m_Strings == null)
                {
                    m_Strings = new Resources.StringSubCache<string>(Game.Space.Singleton<NRes>.Get.strings);
                }
                return m_Strings;
            }
        }

        /// <summary>
        /// Scratch list rebuilt on each UpdateMemberViews pass and then applied in order.
        /// </summary>
        private readonly List<ObjectChange<GuildMember>> mChanges = new List<ObjectChange<GuildMember>>();
        /// <summary>
        /// Member rows, matched to members by characterID.
        /// </summary>
        private readonly List<CoalitionMemberView> mViews = new List<CoalitionMemberView>();

        /// <summary>
        /// Switches from the no-coalition panel to the creation panel; the next guild update hides
        /// the creation panel again.
        /// </summary>
        public void OnShowCoalitionCreateViewButton()
        {
            noCoalitionView.gameObject.SetActive(false);
            createCoaltionView.gameObject.SetActive(true);
        }

        public virtual void OnEnable()
        {
            // Subscribing before the request lets a GuildUpdate raised after the request reach
            // this view.
            Events.GuildUpdate += Events_GuildUpdate;
            SelectCharacterGame.Instance().GetGuild(0);
        }

        public virtual void OnDisable()
        {
            // Unsubscribing on disable keeps a hidden view from being refreshed by later updates.
            Events.GuildUpdate -= Events_GuildUpdate;
        }

        private void Events_GuildUpdate()
        {
            UpdateViews();
        }

        protected virtual void OnUpdateMember()
        {
        }

        private void UpdateViews()
        {
            // Exactly one panel ends up active; the creation panel is hidden in both branches.
            if (GameData.instance.guildExists)
            {
                noCoalitionView.gameObject.DeactivateSelf();
                createCoaltionView.gameObject.DeactivateSelf();
                existingCoalitionView.gameObject.ActivateSelf();

                UpdateMemberViews();
            }
            else
            {
                noCoalitionView.gameObject.ActivateSelf();
                createCoaltionView.gameObject.DeactivateSelf();
                existingCoalitionView.gameObject.DeactivateSelf();
            }

            // Runs in both branches so subclasses refresh after every guild update.
            OnUpdateMember();
        }

        /// <summary>
        /// Public so member rows can report a click; passing null clears the selection and still
        /// notifies subclasses.
        /// </summary>
        public void SelectMember(GuildMember member)
        {
            mSelected = member;
            OnUpdateMember();
        }

        private void UpdateMemberViews()
        {
            Guild memberCoalition = GameData.instance.guild;

            coalitionNameText.text = memberCoalition.name;
            coalitionDescriptionText.text = memberCoalition.description;
            coalitionRatingValueText.text = memberCoalition.rating.ToString();
            // opened chooses both the localized label and, below, the status sprite.
            if (memberCoalition.opened)
            {
                coalitionStatusText.text = mStrings.String(OPENED_COALITION_TEXT_KEY, OPENED_COALITION_TEXT_KEY);
            }
            else
            {
                coalitionStatusText.text = mStrings.String(CLOSED_COALITION_TEXT_KEY, CLOSED_COALITION_TEXT_KEY);
            }
            coalitionStatusImage.overrideSprite = Game.Space.Singleton<NRes>.Get.sprites.GetCoalitionStatusImage(memberCoalition.opened);
            coalitionRaceImage.overrideSprite = Game.Space.Singleton<NRes>.Get.sprites.RaceLogo(CoalitionRace(memberCoalition));

            mChanges.Clear();

            foreach (var pair in memberCoalition.members)
            {
                if (HasMemberView(pair.Value))
                {
                    mChanges.Add(new ObjectChange<GuildMember>
                    {
                        ChangeType = ChangeType.UPDATE,
                        TargetObject = pair.Value
                    });
                }
                else
                {
                    // ChangeType is left at its default; HandleChanges adds a row only if that
                    // default is ADD.
                    mChanges.Add(new ObjectChange<GuildMember>
                    {
                        TargetObject = pair.Value
                    });
                }
            }

            // Remove members
            foreach (CoalitionMemberView view in mViews)
            {
                // Rows whose characterID is no longer a member are queued for removal. Removal
                // waits for HandleChanges because RemoveMember edits mViews, which is being
                // enumerated here.
                if (!memberCoalition.IsMember(view.member.characterID))
                {
                    mChanges.Add(new ObjectChange<GuildMember>
                    {
                        ChangeType = ChangeType.REMOVE,
                        TargetObject = view.member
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
                    AddMember(change.TargetObject);
                    break;
                case ChangeType.REMOVE:
                    RemoveMember(change.TargetObject);
                    break;
                case ChangeType.UPDATE:
                    UpdateMember(change.TargetObject);
                    break;
                }
            }
        }

        private void UpdateMember(GuildMember member)
        {
            CoalitionMemberView view = mViews.Find(v => v.member.characterID == member.characterID);

            // Unity's object test is false if no row was found or if the row's object was
            // destroyed.
            if (view)
            {
                view.SetMember(member);
            }
        }

        private void AddMember(GuildMember member)
        {
            GameObject obj = Instantiate(memberPrefab);
            CoalitionMemberView newView = obj.GetComponent<CoalitionMemberView>();
            // The row receives its back reference and its data before it is parented under
            // memberContent.
            newView.SetCoalitionView(this);
            newView.SetMember(member);
            newView.transform.SetParent(memberContent, false);
            // The Toggle may sit on a child of the row; putting it in memberContent's ToggleGroup
            // keeps at most one row selected.
            newView.GetComponentInChildren<Toggle>().group = memberContent.GetComponent<ToggleGroup>();

            mViews.Add(newView);
        }

        private void RemoveMember(GuildMember member)
        {
            var index = mViews.FindIndex(v => v.member.characterID == member.characterID);
            if (index >= 0)
            {
                CoalitionMemberView view = mViews[index];

                mViews.RemoveAt(index);

                Destroy(view.gameObject);

                // Deselecting a removed member goes through SelectMember, so OnUpdateMember runs
                // as well.
                if (mSelected != null && mSelected.characterID == member.characterID)
                {
                    SelectMember(null);
                }
            }
        }

        private bool HasMemberView(GuildMember member)
        {
            var view = mViews.Find(v => v.member.characterID == member.characterID);
            return view != null;
        }

        /// <summary>
        /// Narrows guildRace through byte before converting to Race; if guildRace is a wider
        /// integer, only its low 8 bits survive in the default unchecked context.
        /// </summary>
        private Race CoalitionRace(Guild coalition)
        {
            return (Race)(byte)coalition.guildRace;
        }
    }
}
