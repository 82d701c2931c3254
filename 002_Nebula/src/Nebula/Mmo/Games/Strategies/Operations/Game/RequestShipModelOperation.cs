/*
 * Passes the payload from Result, with the game cast to NetworkGame, to NetworkGame's static
 * OnShipModelUpdated.
 */
namespace Nebula.Mmo.Games.Strategies.Operations.Game
{
	public class RequestShipModelOperation : BaseGenericOperation
	{
		public RequestShipModelOperation()
		{
		}

		public override void Handle(BaseGame game, ExitGames.Client.Photon.OperationResponse response)
		{
			HandleOperation((NetworkGame)game, response);
		}

		private void HandleOperation(NetworkGame game, ExitGames.Client.Photon.OperationResponse response)
		{
			NetworkGame.OnShipModelUpdated(game, Result(response));
		}
	}
}
