/*
 * Shows one guild member as a toggle row with login, level computed from experience, and guild
 * status text. All three texts are tinted with the colour for that status. When the row's toggle
 * turns on, the member is passed to the owning coalition view through SelectMember. The owner is
 * supplied separately through SetCoalitionView and may be set before or after SetMember.
 */
using UnityEngine;
using UnityEngine.UI;
using Nebula.Client;
using Nebula.Mmo.Games;
using Game.Space;
using Nebula.Client.Guilds;
using Nebula.Resources;
using Nebula.UI.Base;
using ServerClientCommon;

namespace Nebula.UI
{
    public class CoalitionMemberView : MonoBehaviour
    {
        public Text nameText;
        public Text levelText;
        public Text statusText;
        public Toggle memberToggle;

        public GuildMember member { get { return mMember; } }

        private GuildMember mMember;
        private MyCoalitionViewBase mCoalitionView;

        public void SetMember(GuildMember member)
        {
            mMember = member;

            nameText.text = member.login;
            levelText.text = global::NRes.Get.raw.Leveling.LevelForExp(member.exp).ToString();
            statusText.text = global::NRes.Get.strings.GetGuildStatus((GuildMemberStatus)member.guildStatus);

            UpdateColors();

            // Existing listeners are removed first so that calling SetMember again on a reused row
            // does not stack several handlers.
            memberToggle.onValueChanged.RemoveAllListeners();
            memberToggle.onValueChanged.AddListener((isOn) => {
                // The owner is read when the toggle changes, not when the listener is added. If no
                // owner is set, or it has been destroyed (Unity's object truth test), turning the
                // row on does nothing.
                if (isOn && mCoalitionView) {
                    mCoalitionView.SelectMember(mMember);
                }
            });
        }

        public void SetCoalitionView(MyCoalitionViewBase coalitionView)
        {
            mCoalitionView = coalitionView;
        }

        private void UpdateColors() {
            // One colour, chosen by guild status, is applied to all three texts so the row reads
            // as a single unit.
            var color = ColorCache.GetGuildStatusColor((GuildMemberStatus)mMember.guildStatus);

            nameText.color = color;
            levelText.color = color;
            statusText.color = color;
        }
    }
}
