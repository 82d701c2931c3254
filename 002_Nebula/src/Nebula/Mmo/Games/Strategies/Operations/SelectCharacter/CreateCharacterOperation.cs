/*
 * Handles a create-character reply and raises the character-create event in both outcomes. On
 * failure the event gets the return code and debug message, and every code except
 * CopycatAlreadyUse is also logged as an exception. On success the character table in parameter 5
 * goes to the engine before the event fires, and the new name from parameter 150 is logged.
 */
using System.Collections;
using ExitGames.Client.Photon;
using Nebula.Client;
using UnityEngine;
using Common;
using UnityEngine.Events;
using Debug = UnityEngine.Debug;

namespace Nebula.Mmo.Games.Strategies.Operations.SelectCharacter
{
	public class CreateCharacterOperation : BaseOperationHandler
	{
		

		public CreateCharacterOperation()
		{
			
		}

		public override void Handle(BaseGame game, OperationResponse response)
		{
		    if (response.ReturnCode != (short)ReturnCode.Ok)
		    {
				if (response.ReturnCode != (short)ReturnCode.CopycatAlreadyUse)
				{
					Debug.LogException(new NebulaException(string.Format("Error at operation = {0}, return code = {1}, debug message = {2}", (SelectCharacterOperationCode)response.OperationCode, (ReturnCode)response.ReturnCode, response.DebugMessage)));
				}

				Nebula.Events.EvtCharacterCreate((ReturnCode)response.ReturnCode, response.DebugMessage);

		        return;
		    }

	        // The name is read only for the log line below.
	        var characterName = (string) response.Parameters[(byte)150];

            var characters = (ExitGames.Client.Photon.Hashtable) response.Parameters[(byte)5];

            //convert to clientCharacterInfo
            game.Engine.OnPlayerCharactersReceived(new ClientPlayerCharactersContainer(characters));
			UnityEngine.Debug.Log( string.Format( "Character created = {0}", characterName ).Color( "green" ) );

			//update view
			Nebula.Events.EvtCharacterCreate( ( ReturnCode )response.ReturnCode , response.DebugMessage );

		}
	}


}
