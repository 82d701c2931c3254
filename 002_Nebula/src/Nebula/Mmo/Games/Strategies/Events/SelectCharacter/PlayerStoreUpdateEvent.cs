/*
 * Refreshes the player's store from a server update, raises EvtPlayerStoreUpdated and logs the
 * resulting credit count.
 */
using GameMath;
using Nebula.Client;
using ExitGames.Client.Photon;
using Nebula;
using Nebula.Client.Games.PlayerStates;
using Nebula.Mmo.Games.Strategies.Events;
using Common;
using UnityEngine;

namespace Nebula.Mmo.Games.Strategies.Events.SelectCharacter
{
	public class PlayerStoreUpdateEvent : BaseEventHandler
    {
        public PlayerStoreUpdateEvent()
        {
        }

        public override void Handle(BaseGame game, EventData eventData)
        {
            // The store data arrives under ParameterKey.Race. A missing or non-hashtable value
            // logs and returns before any state changes.
            var hash = eventData.Parameters[(byte)ParameterKey.Race] as Hashtable;
            if (hash == null)
            {
                Debug.Log("PlayerStoreUpdateEvent: store hash is null");
                return;
            }
            GameData.instance.store.ParseInfo(hash);
            Nebula.Events.EvtPlayerStoreUpdated();
            // This runs after ParseInfo, so the logged credits are the updated value.
            Debug.LogFormat("credits count = {0}", GameData.instance.store.credits);
        }

    }
}
