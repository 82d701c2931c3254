/*
 * Copies the player's store from a successful reply into the shared game data and tells the store
 * views.
 */
using ExitGames.Client.Photon;
using Common;
using Nebula.Client;
using UnityEngine;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Mmo.Games.Strategies.Operations.SelectCharacter
{
	/// <summary>
	/// Reply with the player's store (param 136).
	/// </summary>
	public class GetPlayerStoreOperation : BaseOperationHandler
	{
		public override void Handle(BaseGame game, OperationResponse response)
		{
			if (!CheckSuccess(game, response))
			{
				return;
			}
			// If parameter 136 is missing or not a table, the current store is kept and no update
			// is raised.
			var hash = response.Parameters[(byte)136] as Hashtable;
			if (hash != null)
			{
				GameData.instance.store.ParseInfo(hash);
				Nebula.Events.EvtPlayerStoreUpdated();
			}
		}
	}
}
