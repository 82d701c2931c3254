/*
 * After a successful mail deletion reply, logs the deletion and asks the select-character game to
 * request the mail list again. A failed code is logged as an exception, and nothing is requested.
 */
using ExitGames.Client.Photon;
using Common;
using Nebula.Client;
using UnityEngine;

namespace Nebula.Mmo.Games.Strategies.Operations.SelectCharacter
{
	public class DeleteMailMessageOperation : BaseOperationHandler
	{
		public DeleteMailMessageOperation()
		{

		}

		public override void Handle(BaseGame game, OperationResponse response)
		{
			if (response.ReturnCode != (short)ReturnCode.Ok)
			{
				Debug.LogException(new NebulaException(string.Format("Error at operation = {0}, return code = {1}, debug message = {2}", (SelectCharacterOperationCode)response.OperationCode, (ReturnCode)response.ReturnCode, response.DebugMessage)));
				return;
			}

			Debug.Log("successfully deleted mail message");

			SelectCharacterGame.Instance().GetMails();
			
		}
	}

}
