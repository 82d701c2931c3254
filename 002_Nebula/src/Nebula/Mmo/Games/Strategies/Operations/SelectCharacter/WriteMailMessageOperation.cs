using ExitGames.Client.Photon;
using Common;
using Nebula.Client;
using UnityEngine;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Mmo.Games.Strategies.Operations.SelectCharacter
{
	/// <summary>
	/// Reply to sending a mail message: its status (param 148) is announced, and a sent message refreshes the mail box.
	/// </summary>
	public class WriteMailMessageOperation : BaseOperationHandler
	{
		public override void Handle(BaseGame game, OperationResponse response)
		{
			bool sent = CheckSuccess(game, response) && (bool)response.Parameters[(byte)148];
			Nebula.Events.EvtMailMessageSended(sent);
			if (sent)
			{
				SelectCharacterGame.Instance().GetMails();
			}
		}
	}
}
