using ExitGames.Client.Photon;
using Common;
using Nebula.Client;
using UnityEngine;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Mmo.Games.Strategies.Operations.SelectCharacter
{
	/// <summary>
	/// Reply to inviting to the coalition: its status (param 146) is logged.
	/// </summary>
	public class InviteGuildOperation : BaseOperationHandler
	{
		public override void Handle(BaseGame game, OperationResponse response)
		{
			if (CheckSuccess(game, response))
			{
				Debug.LogFormat("coalition invitation sent with status = {0}", response.Parameters[(byte)146]);
			}
		}
	}
}
