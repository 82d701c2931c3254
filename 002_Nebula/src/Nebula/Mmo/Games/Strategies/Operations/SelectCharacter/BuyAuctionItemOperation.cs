/*
 * Reports an auction purchase. A reply that CheckSuccess rejects is logged and stops. Otherwise
 * the bool status in parameter 148 is logged; a true status refreshes the current auction page and
 * the player store, and the purchase-status event fires for either value.
 */
using ExitGames.Client.Photon;
using Common;
using UnityEngine;

namespace Nebula.Mmo.Games.Strategies.Operations.SelectCharacter
{
	public class BuyAuctionItemOperation : BaseOperationHandler
	{
		public BuyAuctionItemOperation()
		{
		}

		public override void Handle(BaseGame game, OperationResponse response)
		{
		    if (!CheckSuccess(game, response))
		    {
                Debug.LogError("BuyAuctionItemOperation error");
                return;
		    }

            var status = (bool)response.Parameters[(byte)148];
            Debug.Log(string.Format("BuyAuctionItemOperation return status = {0}", status).Color("orange"));

			if (status)
			{
				SelectCharacterGame.Instance().GetCurrentAuctionPage(true);
				SelectCharacterGame.Instance().GetPlayerStore();
			}

            UnityEvents.EvtAuctionPurchaseStatus(status);
		}
	}
}
