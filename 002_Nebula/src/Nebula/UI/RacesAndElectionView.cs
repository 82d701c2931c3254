/*
 * Switches between the race stats panel and the election panel; after either toggle exactly one of
 * the two is active.
 */
using UnityEngine ;

namespace Nebula.UI
{
	public class RacesAndElectionView : MonoBehaviour
	{
		public GameObject raceStatsView = null ;
		public GameObject electionView = null ;

		public void OnRaceStatsToggle()
		{
			raceStatsView.ActivateSelf() ;
			electionView.DeactivateSelf() ;
		}

		public void OnElectionToggle()
		{
			raceStatsView.DeactivateSelf() ;
			electionView.ActivateSelf() ;
		}
	}
}
