/*
 * Handles a generic event reply by deferring entirely to the base handler and adding no work of
 * its own.
 */
using ExitGames.Client.Photon;
using Common;
using Nebula.Client;
using UnityEngine.Serialization;

namespace Nebula.Mmo.Games.Strategies.Operations.Game
{
	public class RaiseGenericEventOperation : BaseOperationHandler
	{
		public RaiseGenericEventOperation()
		{
		}

		public override void Handle(BaseGame game, OperationResponse response)
		{
			base.Handle(game, response);
		}
	}
}
