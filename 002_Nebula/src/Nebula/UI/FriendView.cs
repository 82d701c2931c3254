/*
 * Shows one friend row: the character name, a level computed from experience, and the localized
 * name of the friend's current location. The location text is coloured by the race that currently
 * holds the world, or white when there is no world id or the world is unknown. Changing the toggle
 * selects this friend in the parent view given through SetParentView, and without a parent it does
 * nothing.
 */
using UnityEngine ;
using UnityEngine.UI ;
using Common ;
using Game.Space ;
using Nebula ;
using Nebula.Client.Friends ;
using Nebula.Client.Worlds ;
using Nebula.UI.Base ;

namespace Nebula.UI
{
	public class FriendView : MonoBehaviour, IDataView<Friend>
	{
		public Text characterNameText = null ;
		public Text characterLevelText = null ;
		public Text systemNameText = null ;
		public Toggle friendToggle = null ;

		public Friend friend { get ; private set ; }
		public FriendCollectionViewBase friendCollectionView { get ; private set ; }
		/// <summary>
		/// Exposes the shown friend through IDataView; it is null until SetFriend runs.
		/// </summary>
		public Friend data { get { return friend ; } }

		public void SetFriend( Friend inFriend )
		{
			friend = inFriend ;

			characterNameText.text = friend.characterName ;

			characterLevelText.text = Singleton<NRes>.Get.raw.Leveling.LevelForExp( friend.exp ).ToString() ;

			if ( string.IsNullOrEmpty( friend.worldID ) )
			{
				systemNameText.text = string.Empty ;
			}
			else
			{
				systemNameText.text = this.ResourceString( Singleton<NRes>.Get.raw.GetLocation( friend.worldID ).name ) ;
			}

			// Old listeners are removed so a reused row does not stack handlers. Any change,
			// including switching off, selects the friend.
			friendToggle.onValueChanged.RemoveAllListeners() ;
			friendToggle.onValueChanged.AddListener( ( bool isOn ) => 
			{
				if ( friendCollectionView )
				{
					friendCollectionView.SelectFriend( friend ) ;
				}
			}) ;

			SetColors() ;
		}

		public void SetParentView( FriendCollectionViewBase view )
		{
			friendCollectionView = view ;
		}

		private void SetColors()
		{
			if ( string.IsNullOrEmpty( friend.worldID ) )
			{
				systemNameText.color = Color.white ;
			}
			else
			{
				WorldInfo world = GameData.instance.worlds.GetWorld( friend.worldID ) ;
				if ( world == null )
				{
					systemNameText.color = Color.white ;
				}
				else
				{
					systemNameText.color = Resources.ColorCache.RaceColor( world.currentRace ) ;
				}
			}
		}
	}
}
