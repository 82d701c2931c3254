/*
 * Base class for event handlers. The default Handle only logs the game type and event code.
 * ResourceString looks up localized text, and returns an empty string when MmoEngine.Get tests
 * false.
 */
using ExitGames.Client.Photon;
using Game.Space;
namespace Nebula.Mmo.Games.Strategies {
	public class BaseEventHandler {
		public BaseEventHandler() {
			
		}

		public virtual void Handle(BaseGame game, EventData eventData){
			UnityEngine.Debug.LogFormat ("Event handler for game {0} from event {1}", game.GameType, eventData.Code);
		}

		protected string ResourceString(string key){
			if (MmoEngine.Get) {
				return NRes.Get.strings.Get (key);
			}
			return string.Empty;
		}
	}
}
