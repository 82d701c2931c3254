/*
 * Handles a worlds reply. When CheckSuccess rejects the response, it logs and stops; otherwise it
 * passes the Hashtable under parameter 123 to the engine's worlds ParseInfo.
 */
using System.Collections;

namespace Nebula.Mmo.Games.Strategies.Operations.Game
{
	public class GetWorldsOperation : BaseOperationHandler
	{
		public GetWorldsOperation()
		{
		}

		public override void Handle(BaseGame game, ExitGames.Client.Photon.OperationResponse response)
		{
			if (!CheckSuccess(game, response))
			{
				UnityEngine.Debug.Log("GetWorldsOperation: return some error");
				return;
			}

			var hash = response.Parameters[(byte)123] as ExitGames.Client.Photon.Hashtable;

			game.Engine.GameData.worlds.ParseInfo(hash);
		}
	}
}
