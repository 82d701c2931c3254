/*
 * Handles the reply to moving an attachment to the station. A code other than Ok is logged as an
 * exception. Otherwise the bool in parameter 148 is logged, and only a true value makes the
 * select-character game request the mail list again.
 */
using ExitGames.Client.Photon;
using Common;
using Nebula.Client;
using UnityEngine;

namespace Nebula.Mmo.Games.Strategies.Operations.SelectCharacter
{
	public class MoveAttachmentToStationOperation : BaseOperationHandler
	{
		public MoveAttachmentToStationOperation()
		{

		}

		public override void Handle(BaseGame game, OperationResponse response)
		{
			if (response.ReturnCode != (short)ReturnCode.Ok)
			{
				Debug.LogException(new NebulaException(string.Format("Error at operation = {0}, return code = {1}, debug message = {2}", (SelectCharacterOperationCode)response.OperationCode, (ReturnCode)response.ReturnCode, response.DebugMessage)));
				return;
			}

			bool result = (bool)response.Parameters[(byte)148];

			Debug.Log(string.Format("Removing of attachment started with status = {0}", result).Color("green"));

			if (result)
			{
				SelectCharacterGame.Instance().GetMails();
			}
			
		}
	}

}
