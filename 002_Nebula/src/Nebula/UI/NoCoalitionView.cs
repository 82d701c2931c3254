/*
 * Hides the create-coalition button while the player's character is below level 5, and otherwise
 * shows the button and its parent. When there is no player item the button is shown.
 */
using UnityEngine ;
using UnityEngine.UI ;
using Game.Space ;
using Nebula ;
using Nebula.Mmo.Games ;
using Nebula.Mmo.Items ;

namespace Nebula.UI
{
	public class NoCoalitionView : MonoBehaviour
	{
		private const int MIN_COALITION_LEVEL = 5 ;

		public Button createCoalitionButton = null ;

		private void OnEnable()
		{
			MyItem myItem = NetworkGame.player ;
			if ( myItem != null && myItem.character.level < MIN_COALITION_LEVEL )
			{
				createCoalitionButton.DeactivateSelf() ;
				return ;
			}
			else
			{
				createCoalitionButton.transform.parent.gameObject.ActivateSelf() ;
				createCoalitionButton.gameObject.ActivateSelf() ;
			}
		}
	}
}
