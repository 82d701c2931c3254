/*
 * Handles the character list reply. Any return code other than 0 is logged with its debug message
 * and stops. Otherwise the Hashtable in parameter 5 is wrapped in a
 * ClientPlayerCharactersContainer and passed to the engine.
 */
using System.Collections;
using ExitGames.Client.Photon;
using Common;
using Nebula.Client;

namespace Nebula.Mmo.Games.Strategies.Operations.SelectCharacter
{
	public class GetCharactersOperation : BaseOperationHandler
	{
		public GetCharactersOperation()
		{

		}

		public override void Handle(BaseGame game, OperationResponse response)
		{
		    if (response.ReturnCode != 0)
		    {
                UnityEngine.Debug.LogErrorFormat("error, returc code = {0}, debug message = {1}", (ReturnCode)response.ReturnCode, response.DebugMessage);
                return;
		    }

			var hash = response.Parameters[(byte)5] as ExitGames.Client.Photon.Hashtable;

			// If parameter 5 is absent or not a Hashtable, hash is null and this call throws.
			UnityEngine.Debug.Log(hash.GetType().ToString());

			//convert to clientCharacterInfo
			Nebula.Client.ClientPlayerCharactersContainer charactersContainer = new ClientPlayerCharactersContainer(hash);

			game.Engine.OnPlayerCharactersReceived(charactersContainer);
		}
	}
    
}
