using ExitGames.Client.Photon;
using Common;
using Nebula.Client;
using UnityEngine;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Mmo.Games.Strategies.Operations.SelectCharacter
{
	/// <summary>
	/// Reply to selecting a character: the characters (param 5) with the new selection.
	/// </summary>
	public class SelectCharacterOperation : BaseOperationHandler
	{
		public override void Handle(BaseGame game, OperationResponse response)
		{
			if (!CheckSuccess(game, response))
			{
				return;
			}
			var characters = response.Parameters[(byte)5] as Hashtable;
			if (characters != null)
			{
				game.Engine.OnPlayerCharactersReceived(new ClientPlayerCharactersContainer(characters));
			}
		}
	}
}
