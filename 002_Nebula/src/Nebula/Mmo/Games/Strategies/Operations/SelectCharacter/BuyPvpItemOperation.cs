/*
 * For a reply that CheckSuccess accepts, reads the RPC error code from parameter 148 and logs
 * either success or the error. Only PvpShopItemDontExists is also formatted into the on-screen
 * log. Rejected replies skip all of this.
 */
using ExitGames.Client.Photon;
using Common;
using Nebula.UI;
using UnityEngine;

namespace Nebula.Mmo.Games.Strategies.Operations.SelectCharacter
{
	public class BuyPvpItemOperation : BaseOperationHandler
	{
		public BuyPvpItemOperation()
		{
		}

		public override void Handle(BaseGame game, OperationResponse response)
		{
			if (CheckSuccess(game, response))
			{
				var error = (RPCErrorCode) (int) response.Parameters[(byte)148];

				if (error == RPCErrorCode.Ok)
				{
					Debug.Log("purchase pvp item started successfully".Color("green"));
				}
				else
				{
					Debug.Log(string.Format("purchase pvp item error = {0}", error).Color("red"));

					if (error == RPCErrorCode.PvpShopItemDontExists)
						MainCanvas.Get.logView.Add(MainCanvas.Get.logView.formatter.FormatRPCError(error));
				}	
			}
		}
	}
    
}
