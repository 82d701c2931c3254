/*
 * Handles a guild reply. A rejected reply, or a missing table under parameter 136, is logged and
 * stops. Otherwise the table is logged, parsed into the engine's guild data, and then the guild
 * update event is raised, so listeners see the parsed state.
 */
using UnityEngine;
using System.Collections;
using ExitGames.Client.Photon;
using Common;
using Nebula.Mmo.Items;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Mmo.Games.Strategies.Operations.SelectCharacter
{
	public class GetGuildOperation : BaseOperationHandler
	{



		public GetGuildOperation()
		{
			
		}



		public override void Handle(BaseGame game, OperationResponse response)
		{
			if (!CheckSuccess(game, response))
			{
				UnityEngine.Debug.Log("error of receiving guild (or guild don't exists...)");
				return;
			}

			var hash = response.Parameters[(byte)136] as Hashtable;

			if (hash == null)
			{
				UnityEngine.Debug.Log("guild hash is null");
				return;
			}

			UnityEngine.Debug.Log(hash.ToHashString());
			game.Engine.GameData.guild.ParseInfo(hash);
			Nebula.Events.EvtGuildUpdate();
		}



		


       
	}

}
