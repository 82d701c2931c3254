using ExitGames.Client.Photon;

namespace Nebula.Mmo.Games.Strategies.Operations.SelectCharacter
{
	/// <summary>
	/// Reply to putting items up at the auction: on success (param 148) the store, with its
	/// listings and credits, is asked for again.
	/// </summary>
	public class PutToAuctionOperation : BaseOperationHandler
	{
		public override void Handle(BaseGame game, OperationResponse response)
		{
			if (CheckSuccess(game, response) && (bool)response.Parameters[(byte)148])
			{
				SelectCharacterGame.Instance().GetPlayerStore();
			}
		}
	}
}
