/*
 * Overrides Handle with an empty body, so replies to the view distance request are received and
 * ignored.
 */
using ExitGames.Client.Photon;
using Common;
using Nebula.Client;
using Nebula.Test;
using UnityEngine;

namespace Nebula.Mmo.Games.Strategies.Operations.Game
{
	public class SetViewDistanceOperation : BaseOperationHandler
	{
		public SetViewDistanceOperation()
		{
		}

		

		public override void Handle(BaseGame game, OperationResponse response)
		{
		
		}
	}
}
