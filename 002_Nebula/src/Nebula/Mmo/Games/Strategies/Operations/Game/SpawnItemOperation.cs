/*
 * Reads the item type byte and the persistent entity id from the response parameters. It reports
 * the spawn to the network game, then logs the id together with its item type.
 */
using System.Collections;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Common;
using Nebula.Client;
using UnityEngine;

namespace Nebula.Mmo.Games.Strategies.Operations.Game
{
	public class SpawnItemOperation : BaseOperationHandler
	{
		public SpawnItemOperation()
		{
		}

		public override void Handle(BaseGame game, OperationResponse response)
		{
			HandleEventItemSpawned((NetworkGame)game, response.Parameters);
		}

		private void HandleEventItemSpawned(NetworkGame game, IDictionary eventData)
		{
			// These casts throw if a parameter is missing or holds another type.
			byte type = (byte)eventData[(byte)ParameterCode.ItemType];
			string id = (string)eventData[(byte)ParameterCode.PersistentEntityId];

			game.OnItemSpawned(type, id);
			Debug.Log(string.Format("item spawned: {0} of type: {1}", id, type.toItemType()));

		}
	}


}
