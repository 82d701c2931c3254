/*
 * Shows one race command slot: a status label, the member as login followed by character name in
 * brackets, the level and a workshop sprite. An empty slot keeps the status label, shows a frame
 * sprite and blanks the name and level. The colour of all three texts follows the status number,
 * whether the slot is filled or not.
 */
using UnityEngine ;
using UnityEngine.UI ;
using Common ;
using Game.Space ;
using Nebula ;
using Nebula.Client.RaceCommand ;

namespace Nebula.UI
{
	public class RaceCommandMemberView : MonoBehaviour
	{
		public Text commandStatusText = null ;
		public Text nameText = null ;
		public Text levelText = null ;
		public Image workshopImage = null ;

		private bool mResourceLoaded ;
		private string mStrLvlShort ;

		private void LoadResources()
		{
			if ( mResourceLoaded )
				return ;

			mResourceLoaded = true ;

			// The short level format is read once, on the first filled slot, and kept.
			mStrLvlShort = Singleton<NRes>.Get.strings.Get( "s_lvl_short" ) ;
		}

		public void SetMember( int commandStatus, RaceCommandMember member )
		{
			if ( NoMember( member ) )
			{
				Clear( commandStatus ) ;
			}
			else
			{
				LoadResources() ;

				SetCommandStatusText( commandStatus ) ;
				// A member with login A and character name B shows as A[B].
				nameText.text = string.Format( "{0}[{1}]", member.login, member.characterName ) ;
				// The level computed from experience is passed as the first argument to the
				// localized format string.
				levelText.text = string.Format( mStrLvlShort, Singleton<NRes>.Get.raw.Leveling.LevelForExp( member.exp ) ) ;
				workshopImage.overrideSprite = Singleton<NRes>.Get.sprites.WorkshopSprite( member.workshop ) ;
			}

			SetColors( commandStatus ) ;
		}

		private void Clear( int commandStatus )
		{
			SetCommandStatusText( commandStatus ) ;
			workshopImage.overrideSprite = Singleton<NRes>.Get.sprites.frame ;
			nameText.text = string.Empty ;
			levelText.text = string.Empty ;
		}

		private void SetCommandStatusText( int commandStatus )
		{
			commandStatusText.text = Singleton<NRes>.Get.strings.GetCommandRaceStatus( commandStatus ) ;
		}

		private bool NoMember( RaceCommandMember member )
		{
			// A slot counts as empty when the member is null or its has flag is false.
			return member == null || !member.has ;
		}

		private void SetColors( int commandStatus )
		{
			commandStatusText.color = Resources.ColorCache.RaceCommandStatusColor( commandStatus ) ;
			nameText.color = Resources.ColorCache.RaceCommandStatusColor( commandStatus ) ;
			levelText.color = Resources.ColorCache.RaceCommandStatusColor( commandStatus ) ;
		}
	}
}
