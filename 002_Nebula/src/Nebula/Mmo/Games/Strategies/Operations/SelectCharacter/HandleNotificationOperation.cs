using ExitGames.Client.Photon;
using Common;
using Nebula.Client;
using UnityEngine;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Mmo.Games.Strategies.Operations.SelectCharacter
{
	/// <summary>
	/// Reply to answering a notification: the notifications are asked for again.
	/// </summary>
	public class HandleNotificationOperation : BaseOperationHandler
	{
		public override void Handle(BaseGame game, OperationResponse response)
		{
			if (CheckSuccess(game, response))
			{
				SelectCharacterGame.Instance().GetNotifications();
			}
		}
	}
}
