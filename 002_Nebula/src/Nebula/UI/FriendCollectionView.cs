/*
 * Passes each friend selected in the base collection view to the linked FriendActions so that its
 * buttons rebuild for that friend.
 */
using Nebula.Client.Friends ;
using Nebula.UI.Base ;

namespace Nebula.UI
{
	public class FriendCollectionView : FriendCollectionViewBase
	{
		public FriendActions friendActions = null ;

		protected override void OnFriendSelected()
		{
			friendActions.SetFriend( selectedFriend ) ;
		}
	}
}
