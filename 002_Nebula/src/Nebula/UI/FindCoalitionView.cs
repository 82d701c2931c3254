/*
 * Passes each coalition selected in the find-coalition list on to the attached action buttons.
 */
using Nebula.Client.Guilds;
using Nebula.UI.Base;

namespace Nebula.UI
{
    public class FindCoalitionView : FindCoalitionViewBase
    {

        public FindCoalitionActions actions;

        protected override void UpdateActions(FoundedGuild foundedGuild)
        {
            actions.SetCoalition(foundedGuild);
        }
    }
}
