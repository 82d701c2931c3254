/*
 * Sets the hub button label to the "station" or "ship" resource string from the game state. It
 * reads the current strategy on enable and follows GameStateChanged while enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using Nebula.Mmo.Games;

namespace Nebula.UI
{
	public class PanelHubButton : MonoBehaviour
	{
		[SerializeField]
		public Text labelText;
	
		void OnEnable()
		{
			Events.GameStateChanged += Events_GameStateChanged;
			
			if(NetworkGame.Instance() != null)
			{
				UpdateText(NetworkGame.Instance().CurrentStrategy);
			}
		}
		
		void OnDisable()
		{
			Events.GameStateChanged -= Events_GameStateChanged;
		}
		
		void Events_GameStateChanged (GameState oldState, GameState newState)
		{
			UpdateText(newState);
		}
		
		/// <summary>
		/// Any other state leaves the previous label unchanged.
		/// </summary>
		private void UpdateText(GameState state)
		{
			if(NetworkGame.Instance() != null)
			{
				if(state == GameState.NebulaGameWorkshopEntered) // Station mode
				{
					labelText.text = this.ResourceString("station");
				}
				else if(state == GameState.NebulaGameWorldEntered) // Ship mode
				{
					labelText.text = this.ResourceString("ship");
				}
			}
		}
	}
}
