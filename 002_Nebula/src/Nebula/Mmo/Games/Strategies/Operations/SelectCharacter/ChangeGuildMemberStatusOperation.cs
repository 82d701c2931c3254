/*
 * On a successful reply, logs the status change and raises the guild update event. When
 * CheckSuccess rejects the reply, it logs and returns without raising the event.
 */
using ExitGames.Client.Photon;
using Common;
using Nebula.Mmo.Items;
using UnityEngine;

namespace Nebula.Mmo.Games.Strategies.Operations.SelectCharacter
{
	public class ChangeGuildMemberStatusOperation : BaseOperationHandler
	{
		public ChangeGuildMemberStatusOperation()
		{
		}

		public override void Handle(BaseGame game, OperationResponse response)
		{
			if (!CheckSuccess(game, response))
			{
				Debug.Log("some error of changinf member status");
				return;
			}
		    Debug.Log("member status changed");
			Nebula.Events.EvtGuildUpdate();
		}
	}

}
