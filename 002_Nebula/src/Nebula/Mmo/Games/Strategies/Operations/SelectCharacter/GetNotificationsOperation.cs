/*
 * A reply that CheckSuccess rejects returns silently, and one with no Hashtable under parameter 10
 * logs an error and returns. Otherwise the table is parsed into the engine's notifications and the
 * notifications-updated event is raised.
 */
using System.Collections;
using ExitGames.Client.Photon;
using Common;
using Nebula.Mmo.Items;
using UnityEngine;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Mmo.Games.Strategies.Operations.SelectCharacter
{
	public class GetNotificationsOperation : BaseOperationHandler
	{
		public GetNotificationsOperation()
		{
		}

		public override void Handle(BaseGame game, OperationResponse response)
		{
			if (!CheckSuccess(game, response))
			{
				return;
			}

			var hash = response.Parameters[(byte)10] as Hashtable;

			if (hash == null)
			{
				UnityEngine.Debug.LogError("notfications hash is null");
				return;
			}

			game.Engine.GameData.notifications.ParseInfo(hash);
			Nebula.Events.EvtNotificationsUpdated();
		}
	}

}
