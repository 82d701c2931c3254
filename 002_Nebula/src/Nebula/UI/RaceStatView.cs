/*
 * Shows one race's logo, name and points, with the name and points text coloured by that race.
 */
using UnityEngine ;
using UnityEngine.UI ;
using Game.Space ;
using Common ;
using Nebula ;
using Nebula.Client.Races ;


namespace Nebula.UI
{
	public class RaceStatView : MonoBehaviour
	{
		public Image raceLogoImage = null ;
		public Text raceNameText = null ;
		public Text racePointsText = null ;

		public void SetRaceStat( RaceStat stat )
		{
			raceLogoImage.overrideSprite = Singleton<NRes>.Get.sprites.RaceLogo( stat.race ) ;
			raceNameText.text = Singleton<NRes>.Get.strings.Race( stat.race ) ;

			string pointsString = this.ResourceString( "POINTS" ) ;
			// The localized label is joined to the count, so 120 points shows as the label, a
			// colon and 120.
			racePointsText.text = string.Format( pointsString + ": {0}", stat.points ) ;

			SetColors( stat.race ) ;
		}

		private void SetColors( Race race )
		{
			raceNameText.color = Resources.ColorCache.RaceColor( race ) ;
			racePointsText.color = Resources.ColorCache.RaceColor( race ) ;
		}
	}
}
