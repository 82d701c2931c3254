/*
 * Base class for operation-response handlers. Handle does nothing by default. CheckSuccess lets
 * subclasses treat any nonzero return code as a failure: it logs a warning with the game type,
 * operation, return code and debug message, then returns false.
 */
using ExitGames.Client.Photon;
using Game.Space;
namespace Nebula.Mmo.Games.Strategies {
	public class BaseOperationHandler {
		public BaseOperationHandler() {
		}

		public virtual void Handle(BaseGame game, OperationResponse response){

		}

		protected bool CheckSuccess(BaseGame game, OperationResponse response){			
			if (response.ReturnCode != 0) { //the operation is not success
				// For the character-selection game, the operation code is cast to
				// SelectCharacterOperationCode so the warning shows its name; other games log the
				// raw numeric code.
				if (game.GameType == GameType.SelectCharacter) {
					UnityEngine.Debug.LogWarningFormat ("Game = {0}, Operation = {1}, error = {2}, message = {3}", 
						game.GameType, (Common.SelectCharacterOperationCode)response.OperationCode, 
						(Common.ReturnCode)response.ReturnCode, response.DebugMessage);
				} else {
					UnityEngine.Debug.LogWarningFormat ("Game = {0}, Operation = {1}, error = {2}, message = {3}", 
						game.GameType, response.OperationCode, 
						(Common.ReturnCode)response.ReturnCode, response.DebugMessage);
				}
				return false;
			}
			return true;
		}
	}
}
