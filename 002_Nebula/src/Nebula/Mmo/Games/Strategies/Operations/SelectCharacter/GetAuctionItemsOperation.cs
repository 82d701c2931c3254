using ExitGames.Client.Photon;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Mmo.Games.Strategies.Operations.SelectCharacter
{
	/// <summary>
	/// Reply with the auction page asked for (param 136): it replaces the listings shown.
	/// </summary>
	public class GetAuctionItemsOperation : BaseOperationHandler
	{
		public override void Handle(BaseGame game, OperationResponse response)
		{
			if (!CheckSuccess(game, response))
			{
				return;
			}
			var hash = response.Parameters[(byte)136] as Hashtable;
			if (hash != null)
			{
				GameData.instance.auction.ParseInfo(hash);
				Nebula.Events.EvtAuctionUpdated();
			}
		}
	}
}
