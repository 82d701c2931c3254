/*
 * Handles a mail list reply. A code other than Ok is logged as an exception and stops, and a
 * missing table under parameter 7 is logged as an error and stops. Otherwise the table is parsed
 * into the engine's mailbox, and the mailbox-updated event fires after the parse.
 */
using System.Collections;
using ExitGames.Client.Photon;
using Common;
using Nebula.Client;
using Nebula.Mmo.Items;
using UnityEngine;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Mmo.Games.Strategies.Operations.SelectCharacter
{
	public class GetMailsOperation : BaseOperationHandler
	{

		public GetMailsOperation()
		{
			
		}

		public override void Handle(BaseGame game, OperationResponse response)
		{
			if (response.ReturnCode != (short)ReturnCode.Ok)
			{
				Debug.LogException(new NebulaException(string.Format("Error at operation = {0}, return code = {1}, debug message = {2}", (SelectCharacterOperationCode)response.OperationCode, (ReturnCode)response.ReturnCode, response.DebugMessage)));
				return;
			}

            var hash = response.Parameters[(byte)7] as Hashtable;

			

			if (hash == null)
			{
				Debug.LogError(string.Format("mail hash is null"));
				return;
			}


			game.Engine.GameData.mailBox.ParseInfo(hash);
			Nebula.Events.EvtMailBoxUpdated();
			
		}
	}

}
