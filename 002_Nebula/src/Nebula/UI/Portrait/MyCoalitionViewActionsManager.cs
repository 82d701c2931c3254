/*
 * Builds coalition buttons from the rank that GameData.instance.guild gives the selected character
 * and from the member selected in the source view. Add fills the current button and advances, so
 * the buttons appear in the order of the checks. DeactivateFrom(current) then hides the unused
 * ones. For example, an owner of an open coalition with a soldier selected, where moderators may
 * be added, gets delete, make private, kick and make officer, plus make admiral if the admiral
 * conditions hold.
 */
using Nebula.Client.Guilds;
using Nebula.Mmo.Games;
using Nebula.UI.Base;
using ServerClientCommon;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Nebula.UI.Portrait
{
    /// <summary>
    /// Coalition actions by the selected character's rank, as on the landscape coalition panel:
    /// the owner deletes the coalition, owner and moderators open or close it, others leave it;
    /// on another selected member the owner kicks, promotes, demotes or makes an admiral, and a
    /// moderator kicks or promotes soldiers.
    /// </summary>
    public class MyCoalitionViewActionsManager : BaseItemActionsManager
    {
        public MyCoalitionViewActionsManager(Button[] buttons, HudActionsView.Data data)
            : base(buttons, data)
        {
        }

        public override void Setup()
        {
            var view = CheckData() ? data.source as MyCoalitionViewBase : null;
            Guild guild = GameData.instance.guild;
            string me = SelectCharacterGame.selectedCharacterID;
            // With no view, no coalition, or a selected character who is not a member, every
            // button is hidden and the panel closes.
            if (view == null || !GameData.instance.guildExists || !guild.IsMember(me))
            {
                DeactivateFrom(0);
                CloseSelf();
                return;
            }

            bool owner = guild.IsOwner(me);
            // Moderator is only counted for non-owners, so the two flags never hold together.
            bool moderator = !owner && guild.IsModerator(me);
            GuildMember member = view.selected;
            // Selecting yourself counts as no member selected, so none of the member actions
            // appear.
            bool other = member != null && member.characterID != me;
            var game = SelectCharacterGame.Instance();
            HudUtils strings = HudUtils.instance;

            StartIndex();
            if (owner)
            {
                // Only the owner can delete the coalition.
                Add(strings.mStrResDeleteCoalition, () => game.DeleteGuild());
            }
            if (owner || moderator)
            {
                // The button offers the opposite of the current state: an open coalition gets make
                // private, a closed one gets make public.
                if (guild.opened)
                {
                    Add(strings.mStrCoalitionMakePrivate, () => game.CloseGuild());
                }
                else
                {
                    Add(strings.mStrCoalitionMakePublic, () => game.OpenGuild());
                }
            }
            // Moderators and ordinary members get exit; the owner never does.
            if (!owner)
            {
                Add(strings.mStrCoalitionExit, () => game.ExitGuild());
            }

            // The member's guildStatus is an int, compared against the enum value.
            bool soldier = other && member.guildStatus == (int)GuildMemberStatus.Soldier;
            if (other && owner)
            {
                Add(strings.mStrCoalitionKickMember, () => game.KickGuildMember(member));
                // The owner can promote a soldier only when adding moderators is allowed. Without
                // that permission, a soldier gets neither promotion nor demotion, because the else
                // branch checks for Moderator.
                if (soldier && guild.addingModeratorsAllowed)
                {
                    Add(strings.mStrCoalitionMakeOfficier, () => game.ChangeGuildMemberStatus(member, GuildMemberStatus.Moderator));
                }
                else if (member.guildStatus == (int)GuildMemberStatus.Moderator)
                {
                    // Demotion is offered for any moderator, whatever the permission.
                    Add(strings.mStrCoalitionMakeSoldier, () => game.ChangeGuildMemberStatus(member, GuildMemberStatus.Soldier));
                }
                // Making an admiral does not depend on the member's rank. It needs the selected
                // character to be race commander, a free admiral slot, and a member who is not
                // already commander or admiral.
                if (GameData.instance.iAmIsRaceCommander && GameData.instance.hasSlotForAdmiral && !GameData.instance.IsCommanderOrAdmiral(member.characterID))
                {
                    Add(strings.mStrCoalitionMakeAdmiral, () => game.MakeAdmiral(member));
                }
            }
            else if (soldier && moderator)
            {
                Add(strings.mStrCoalitionKickMember, () => game.KickGuildMember(member));
                if (guild.addingModeratorsAllowed)
                {
                    Add(strings.mStrCoalitionMakeOfficier, () => game.ChangeGuildMemberStatus(member, GuildMemberStatus.Moderator));
                }
            }
            // Add advances after every button, so current is the first unused button and
            // everything from it on is hidden.
            DeactivateFrom(current);
        }

        /// <summary>Sets the next button to run the action and close the panel.</summary>
        private void Add(string text, UnityAction action)
        {
            // The action runs first, then the actions panel closes.
            SetButton(current, text, () =>
            {
                action();
                CloseSelf();
            });
            Next();
        }
    }
}
