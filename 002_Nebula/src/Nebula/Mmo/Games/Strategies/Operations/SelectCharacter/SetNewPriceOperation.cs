using ExitGames.Client.Photon;
using Common;
using Nebula.Client;
using UnityEngine;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Mmo.Games.Strategies.Operations.SelectCharacter
{
	/// <summary>
	/// Reply to changing the price of a store item: on success (param 148) the store is asked for again.
	/// </summary>
	public class SetNewPriceOperation : BaseOperationHandler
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
