/*
 * Handles a respawn reply by setting the respawn flag on the shared game data. The contents of the
 * response are never read.
 */
using ExitGames.Client.Photon;
using Common;
using Nebula.Client;
using Nebula.Test;
using UnityEngine;

namespace Nebula.Mmo.Games.Strategies.Operations.Game
{
	public class RespawnOperation : BaseGenericOperation
	{
		public RespawnOperation()
		{
		}

		public override void Handle(BaseGame game, OperationResponse response)
		{
			HandleOperation((NetworkGame)game, response);
		}

		private void HandleOperation(NetworkGame game, OperationResponse response)
		{
			GameData.instance.SetRespawnFlag();
		}
	}
}
