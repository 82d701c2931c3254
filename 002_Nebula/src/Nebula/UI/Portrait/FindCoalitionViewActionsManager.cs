/*
 * Builds the action buttons for a coalition search panel. It first checks that the panel's source
 * is a FindCoalitionViewBase, that the view has a selected coalition and that the player has no
 * guild; if any check fails, it hides every button and closes. Otherwise the current slot becomes
 * a join button that sends a guild request for that coalition's id and closes the panel, and every
 * button after it is deactivated.
 */
using Game.Space;
using Nebula.Client.Guilds;
using Nebula.Mmo.Games;
using Nebula.UI;
using Nebula.UI.Base;
using Nebula.UI.Portrait;
using UnityEngine;
using UnityEngine.UI;


namespace Nebula.UI.Portrait
{
    public class FindCoalitionViewActionsManager: BaseItemActionsManager
    {
        public FindCoalitionViewActionsManager(Button[] buttons, HudActionsView.Data data): base(buttons, data)
        {
        }

        public override void Setup()
        {            
            Debug.Log($"find coalition actions setup...".Color("yellow"));
            var view = data.source as FindCoalitionViewBase;
            if(view == null)
            {
                Debug.Log("view invalid -> close");
                // Starting from index 0 hides every button before the panel closes.
                DeactivateFrom(0);
                CloseSelf();
                return;
            }
            Debug.Log("view valid");

            var coalition = view.selected;
            if(coalition == null)
            {
                Debug.Log("selected coalition is null -> close");
                DeactivateFrom(0);
                CloseSelf();
                return;
            }
            Debug.Log("selected coalition not null");

            if(GameData.instance.guildExists)
            {
                Debug.Log("i am already in coalition -> close");
                DeactivateFrom(0);
                CloseSelf();
                return;
            }
            Debug.Log("i am in not coalition -> OK");

            Debug.Log("setup join button");
            StartIndex();
            SetButton(current, NRes.Get.strings.Get("s_join_coalition"), () =>
            {
                // The local coalition is captured now, so a click joins the coalition selected at
                // setup even if the view's selection changes later.
                SelectCharacterGame.Instance().RequestToGuild(coalition.id);
                CloseSelf();
            });

            Debug.Log("deactivate other");
            // Advancing past the join slot keeps it out of the buttons deactivated next.
            Next();
            DeactivateFrom(current);
        } 
    }
}
