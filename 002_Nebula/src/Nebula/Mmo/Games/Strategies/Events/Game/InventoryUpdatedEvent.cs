/*
 * Handles an inventory update by passing the game, cast directly to NetworkGame, and the event's
 * data hashtable to NetworkGame.OnInventoryUpdated. It then raises the global inventory-updated
 * event, so listeners see the new inventory.
 */
using Nebula.Mmo.Games.Strategies;
using ExitGames.Client.Photon;
using Nebula.Mmo.Items;
using Common;
using Game.Space;

namespace Nebula.Mmo.Games.Strategies.Events.Game {
	public class InventoryUpdatedEvent : BaseGenericEvent {
		public InventoryUpdatedEvent() {

		}

		public override void Handle(BaseGame game, EventData eventData){
			HandleEvent ((NetworkGame)game, eventData);			
		}

		void HandleEvent(NetworkGame game, EventData eventData){
			NetworkGame.OnInventoryUpdated (game, Properties(eventData));
			//fire grobal event
			Nebula.Events.EvtPlayerInventoryUpdated();
			UnityEngine.Debug.Log ("inventory update received event".Color("orange"));

		}
	}
}
