using ExitGames.Client.Photon;
using Common;
using Nebula.Client;
using UnityEngine;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Mmo.Games.Strategies.Operations.SelectCharacter
{
	/// <summary>
	/// Reply to taking an item off the auction: on success (param 148) the auction page and the store are asked for again.
	/// </summary>
	public class RemoveAuctionItemOperation : BaseOperationHandler
	{
		public override void Handle(BaseGame game, OperationResponse response)
		{
			if (CheckSuccess(game, response) && (bool)response.Parameters[(byte)148])
			{
				SelectCharacterGame.Instance().GetCurrentAuctionPage(false);
				SelectCharacterGame.Instance().GetPlayerStore();
			}
		}
	}
}
