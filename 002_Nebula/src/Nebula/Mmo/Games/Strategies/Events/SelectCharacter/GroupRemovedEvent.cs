/*
 * Clears the locally held cooperative group when the server reports that this group was removed.
 * Handle compares the GroupID parameter with the current group's id. Only on a match does it clear
 * the group and raise EvtGroupRemoved; a removal for any other id is ignored.
 */
using GameMath;
using ExitGames.Client.Photon;
using Nebula.Client;
using Nebula;
using Nebula.Client.Games.PlayerStates;
using Nebula.Mmo.Games.Strategies.Events;

namespace Nebula.Mmo.Games.Strategies.Events.SelectCharacter
{
	public class GroupRemovedEvent : BaseEventHandler
    {
        public GroupRemovedEvent()
        {
        }

        public override void Handle(BaseGame game, EventData eventData)
        {
            var idToRemove = (string)eventData.Parameters[(byte)Common.ParameterKey.GroupID];
            if(game.Engine.GameData.group != null && game.Engine.GameData.group.groupID == idToRemove)
            {
                UnityEngine.Debug.Log("Group removed event -> clear");
                game.Engine.GameData.group.Clear();
                Nebula.Events.EvtGroupRemoved();
            }
        }

    }
}
