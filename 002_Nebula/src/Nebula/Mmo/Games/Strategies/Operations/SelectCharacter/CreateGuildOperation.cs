using ExitGames.Client.Photon;
using Common;
using Nebula.Client;
using UnityEngine;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Mmo.Games.Strategies.Operations.SelectCharacter
{
	/// <summary>
	/// Reply to creating a coalition: the new coalition (param 136) becomes the player's.
	/// </summary>
	public class CreateGuildOperation : BaseOperationHandler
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
				game.Engine.GameData.guild.ParseInfo(hash);
			}
			Nebula.Events.EvtGuildUpdate();
		}
	}
}
