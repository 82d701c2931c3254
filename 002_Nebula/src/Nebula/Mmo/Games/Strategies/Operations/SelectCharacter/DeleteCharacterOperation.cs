/*
 * Handles a delete-character reply. A code other than Ok is logged as an exception with the
 * operation, code and debug message, and handling stops. On success the characters table in
 * parameter 5 is wrapped in a ClientPlayerCharactersContainer and passed to the engine, and the
 * success is logged.
 */
using System.Collections;
using ExitGames.Client.Photon;
using Nebula.Client;
using UnityEngine;
using Common;

namespace Nebula.Mmo.Games.Strategies.Operations.SelectCharacter
{
	public class DeleteCharacterOperation : BaseOperationHandler
	{

		public DeleteCharacterOperation()
		{
			
		}

        
		public override void Handle(BaseGame game, OperationResponse response)
		{
		    if (response.ReturnCode != (short)ReturnCode.Ok)
		    {
		        Debug.LogException(new NebulaException(string.Format("Error at operation = {0}, return code = {1}, debug message = {2}", (SelectCharacterOperationCode)response.OperationCode, (ReturnCode)response.ReturnCode, response.DebugMessage)));
		        return;
		    }

		    var characters = (ExitGames.Client.Photon.Hashtable) response.Parameters[(byte)5];

			//convert to clientCharacterInfo

			game.Engine.OnPlayerCharactersReceived(new ClientPlayerCharactersContainer(characters));
            UnityEngine.Debug.Log(string.Format("character deleted successfully").Color("green"));
		}
	}

}
