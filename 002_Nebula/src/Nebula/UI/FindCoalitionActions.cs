/*
 * Builds the action buttons for a coalition chosen in the search list. With no coalition, or when
 * the player already belongs to a guild, it calls DeactivateFrom(0). Otherwise it sets button 0 to
 * a join action that sends a join request for that coalition.
 */
using Nebula.Mmo.Games;
using Nebula.Client.Guilds;
using UnityEngine;
using Game.Space;

namespace Nebula.UI
{
    public class FindCoalitionActions : BaseActions
    {
        private FoundedGuild mCoalition;

        public void SetCoalition(FoundedGuild coalition)
        {
            mCoalition = coalition;
            UpdateViews();
        }

        private void UpdateViews()
        {
            if (mCoalition == null)
            {
                DeactivateFrom(0);
                return;
            }

            if (!GameData.instance.guildExists)
            {
                int btnId = 0;
                // The lambda reads the mCoalition field when clicked, so it requests to join
                // whichever coalition is selected at that moment.
                SetButton(btnId++, this.ResourceString("s_join_coalition"), () =>
                {
                    SelectCharacterGame.Instance().RequestToGuild(mCoalition.id);
                });
            }
            else
            {
                DeactivateFrom(0);
            }
        }
    }
}
