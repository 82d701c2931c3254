/*
 * Requests fresh race command and race statistics data each time the view is enabled.
 */
using UnityEngine ;
using Nebula.Mmo.Games ;

namespace Nebula.UI
{
	public class RaceStatsView : MonoBehaviour
	{
		private void OnEnable()
		{
			SelectCharacterGame.Instance().GetRaceCommands() ;
			SelectCharacterGame.Instance().GetRaceStats() ;
		}
	}
}
