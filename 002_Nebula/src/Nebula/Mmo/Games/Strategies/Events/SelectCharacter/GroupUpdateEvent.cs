/*
 * Replaces the local cooperative group state from a server update. The group hashtable arrives
 * under the GroupID key, is parsed into GameData.group, and EvtCooperativeGroupUpdated then
 * receives that same group object.
 */
using GameMath;
using ExitGames.Client.Photon;
using Nebula.Client;
using Nebula;
using Nebula.Client.Games.PlayerStates;
using Nebula.Mmo.Games.Strategies.Events;
using UnityEngine;

namespace Nebula.Mmo.Games.Strategies.Events.SelectCharacter
{
	public class GroupUpdateEvent : BaseEventHandler
    {
        public GroupUpdateEvent()
        {
        }

        public override void Handle(BaseGame game, EventData eventData)
        {
            // With a direct cast, a null value reaches the check below, but a value of another
            // type throws before it.
            var hash = (Hashtable)eventData.Parameters[(byte)Common.ParameterKey.GroupID];
            if (hash == null)
            {
                Debug.LogError("group hash is null");
                return;
            }
            game.Engine.GameData.group.ParseInfo(hash);
            Nebula.Events.EvtCooperativeGroupUpdated(game.Engine.GameData.group);
            Debug.LogFormat("Group update event, current group = {0}",game.Engine.GameData.group.groupID);

        }

    }
}
