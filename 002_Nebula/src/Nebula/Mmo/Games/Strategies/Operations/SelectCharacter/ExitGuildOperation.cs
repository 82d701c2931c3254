using ExitGames.Client.Photon;
using Common;
using Nebula.Mmo.Items;
using UnityEngine;

namespace Nebula.Mmo.Games.Strategies.Operations.SelectCharacter
{
	public class ExitGuildOperation : BaseOperationHandler
	{
		

		public ExitGuildOperation()
		{
		}

		public override void Handle(BaseGame game, OperationResponse response)
		{
			if (!CheckSuccess(game, response))
			{
				Debug.Log("some error of exiting guild occured");
				return;
			}

			// A player who left has no coalition; the guild update event fires for both true and
			// false.
			var state = (bool)response.Parameters[(byte)146];

			Debug.LogFormat("guild exiting operation with status = {0}", state);
			if (state) game.Engine.GameData.guild.ParseInfo(new ExitGames.Client.Photon.Hashtable());
			Nebula.Events.EvtGuildUpdate();
		}
	}

}
