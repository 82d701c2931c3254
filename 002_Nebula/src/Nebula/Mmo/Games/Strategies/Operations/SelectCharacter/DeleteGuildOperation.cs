using ExitGames.Client.Photon;
using Common;
using Nebula.Mmo.Items;
using UnityEngine;

namespace Nebula.Mmo.Games.Strategies.Operations.SelectCharacter
{
	public class DeleteGuildOperation : BaseOperationHandler
	{
		public DeleteGuildOperation()
		{
		}

		public override void Handle(BaseGame game, OperationResponse response)
		{
			if (!CheckSuccess(game, response))
			{
				Debug.Log("DeleteGuildOperation: error occured");
				return;
			}

			// A deleted coalition leaves the player without one; the guild update event fires
			// whether the status is true or false.
			var state = (bool)response.Parameters[(byte)146];
			Debug.Log("guild deleted with status: " + state);
			if (state) game.Engine.GameData.guild.ParseInfo(new ExitGames.Client.Photon.Hashtable());
			Nebula.Events.EvtGuildUpdate();
		}
	}

}
