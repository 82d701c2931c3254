/*
 * Shows one coalition found by search: race logo, name, member count, rating, description and
 * open/closed status image. SetCoalition fills these from a FoundedGuild, loading its two format
 * strings the first time it is needed. The row's toggle passes the stored coalition to the owning
 * find view through Select. The owner is given through SetCoalitionView.
 */
using UnityEngine;
using UnityEngine.UI;
using Nebula.Mmo.Games;
using Nebula.Client.Guilds;
using Nebula.UI.Base;
using Game.Space;

namespace Nebula.UI
{
    public class FoundedCoalitionView : MonoBehaviour
    {
        public Image raceImage;
        public Text coalitionNameText;
        public Text coalitionMemberCountText;
        public Text coalitionRatingText;
        public Text coalitionDescriptionText;
        public Image coalitionStatusImage;

        public Toggle selectCoalitionToggle;

        private FoundedGuild mCoalition;

        private FindCoalitionViewBase mCoalitionView;

        /// <summary>
        /// The listener is rebuilt on every enable, and existing listeners are removed first so
        /// repeated enables do not stack handlers.
        /// </summary>
        private void OnEnable()
        {
            selectCoalitionToggle.onValueChanged.RemoveAllListeners();
            selectCoalitionToggle.onValueChanged.AddListener((isOn) =>
            {
                // Select runs on any toggle change, whether on or off, and only when an owner is
                // set and not destroyed. It passes whatever coalition is stored at that moment,
                // which can be null before SetCoalition.
                if (mCoalitionView)
                {
                    mCoalitionView.Select(mCoalition);
                }
            });
        }
        private string mMembersFmt;
        private string mRatingFmt;
        private bool mResourceLoaded = false;

        /// <summary>
        /// Format strings are looked up once per instance and reused by every later SetCoalition
        /// call.
        /// </summary>
        private void LoadResources()
        {
            if (mResourceLoaded == false)
            {
                mResourceLoaded = true;
                mMembersFmt = this.ResourceString("s_mem_count");
                mRatingFmt = this.ResourceString("s_rat_count");
            }            
        }

        public void SetCoalition(FoundedGuild coalition)
        {
            // Must come before the string.Format calls below; otherwise the format strings would
            // still be unset on the first call.
            LoadResources();
            mCoalition = coalition;

            raceImage.overrideSprite = global::NRes.Get.sprites.RaceLogo(coalition.race);
            coalitionNameText.text = coalition.name;
            coalitionMemberCountText.text = string.Format(mMembersFmt, coalition.count);
            coalitionRatingText.text = string.Format(mRatingFmt, coalition.rating.ToString());
            coalitionDescriptionText.text = coalition.description;
            // The status sprite is chosen from the coalition's opened flag.
            coalitionStatusImage.overrideSprite = global::NRes.Get.sprites.GetCoalitionStatusImage(coalition.opened);
        }

        public FoundedGuild coalition {
            get { return mCoalition; }
        }

        public void SetCoalitionView(FindCoalitionViewBase coalitionView)
        {
            mCoalitionView = coalitionView;
        }
    }
}
