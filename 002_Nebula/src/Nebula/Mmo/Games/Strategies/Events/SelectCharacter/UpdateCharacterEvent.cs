/*
 * Builds a ClientPlayerCharactersContainer from the hashtable under executeWithHashParameter and
 * passes it to the engine's OnPlayerCharactersReceived.
 */
using GameMath;
using ExitGames.Client.Photon;
using Nebula.Client;
using Nebula;
using Nebula.Client.Games.PlayerStates;
using Nebula.Mmo.Games.Strategies.Events;

namespace Nebula.Mmo.Games.Strategies.Events.SelectCharacter
{
	public class UpdateCharacterEvent : BaseEventHandler
	{
		public UpdateCharacterEvent() {}
		
		public override void Handle(BaseGame game, EventData eventData) 
		{
            Hashtable hash = eventData.Parameters[(byte)NRpcParameterKeys.executeWithHashParameter] as Hashtable;
            // A missing or non-hashtable parameter is logged and the update is skipped, leaving
            // the engine's current characters as they were.
            if (hash == null)
            {
                UnityEngine.Debug.Log("Character hash is null");
                return;
            }
            // A new container is built for each event and handed to the engine as a whole.
            ClientPlayerCharactersContainer container = new ClientPlayerCharactersContainer(hash);

            game.Engine.OnPlayerCharactersReceived(container);
            UnityEngine.Debug.Log("Update Player Characters Event received");
		}
	}
}
