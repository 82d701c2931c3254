
/*
 * Handles a weapon reply by passing the payload that Result pulls from the response to ParseInfo
 * on the shared ship's weapon.
 */
namespace Nebula.Mmo.Games.Strategies.Operations.Game
{
	public class GetWeaponOperation : BaseGenericOperation
	{
		public GetWeaponOperation()
		{
		}

		public override void Handle(BaseGame game, ExitGames.Client.Photon.OperationResponse response)
		{
			HandleOperation((NetworkGame)game, response);
		}

		private void HandleOperation(NetworkGame game, ExitGames.Client.Photon.OperationResponse response)
		{
			GameData.instance.ship.Weapon.ParseInfo(Result(response));
		}
	}
}
