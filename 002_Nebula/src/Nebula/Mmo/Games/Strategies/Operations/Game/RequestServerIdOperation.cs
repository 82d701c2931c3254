/*
 * Handles the server id reply. On return code 0 it stores the string from parameter 95 on the
 * network game and raises the server-id-received event with it; it ignores any other code.
 */
using ExitGames.Client.Photon;

namespace Nebula.Mmo.Games.Strategies.Operations.Game
{
    /// <summary>
    /// request server identifier operation
    /// </summary>
	public class RequestServerIdOperation : BaseOperationHandler
	{
		public RequestServerIdOperation()
		{

		}

		public override void Handle(BaseGame game, OperationResponse response)
		{
			if (response.ReturnCode != 0)
				return;

			var serverId = (string)response.Parameters[(byte)95];

			((game as NetworkGame)).SetServerId(serverId);
			UnityEvents.EvtGameServerIdReceived(serverId);
		}
	}
}
