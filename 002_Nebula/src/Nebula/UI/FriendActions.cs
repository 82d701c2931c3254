/*
 * Fills the BaseActions button slots for the selected friend. Start chat and remove friend appear
 * only when the friend's login, character id and game ref id are all non-empty; otherwise no
 * buttons show. The buttons are rebuilt on enable and on each SetFriend, filled by a running
 * index, and DeactivateFrom hides every slot from the first unused one on.
 */
using UnityEngine;
using Nebula.Client.Friends ;
using Nebula.Client.Worlds ;
using Nebula.Mmo.Games ;
using Common ;

namespace Nebula.UI
{
	public class FriendActions : BaseActions
	{
		private Friend mFriend = null ;
		/// <summary>
		/// Localized strings are read on the first UpdateActions and kept for later calls.
		/// </summary>
		private bool mResourcesLoaded = false ;
		private string mStrStartChat ;
		private string mStrRemoveFriend ;
		private string mStrRemoveFriendwarning ;
		private string mStrYes ;
		private string mStrNo ;

		private void OnEnable()
		{
			UpdateActions() ;
		}

		private void LoadResources()
		{
			if ( mResourcesLoaded )
				return ;

			mResourcesLoaded = true ;

			mStrStartChat = this.ResourceString( "s_startchat" ) ;
			mStrRemoveFriend = this.ResourceString( "s_removefriend" ) ;
			mStrRemoveFriendwarning = this.ResourceString( "s_delete_friend_warning" ) ;
			mStrYes = this.ResourceString( "yes" ) ;
			mStrNo = this.ResourceString( "no" ) ;
		}

		public void SetFriend( Friend friend )
		{
			mFriend = friend ;

			UpdateActions() ;
		}

		private void UpdateActions()
		{
			LoadResources() ;

			int actionIndex = 0 ;
			if ( mFriend == null )
			{
				DeactivateFrom( actionIndex ) ;
				return ;
			}

			// The lambdas below capture these locals, so each button acts on the friend it was
			// built for.
			string friendLogin = mFriend.login ;
			string friendCharacterID = mFriend.characterID ;
			string friendGameRefID = mFriend.gameRefID ;
			string friendCharacterName = mFriend.characterName ;

			bool showActions = LoginAndCharacterValid( friendLogin, friendCharacterID, friendGameRefID ) ;

			if ( showActions )
			{
				SetButton( actionIndex ++, mStrStartChat, () => 
				{
					MainCanvas.Get.Show( CanvasPanelType.ChatView, new ChatPanel.ChatInitData()
					{
						@group = ChatGroup.PrivateUserToUser,
						receiverCharacterID = friendCharacterID,
						receiverLogin = friendLogin,
						characterName = friendCharacterName,
					}, null ) ;

					// After the private chat panel opens, the hub panel is destroyed.
					MainCanvas.Get.Destroy( CanvasPanelType.PanelHub ) ;
				}) ;

				SetButton( actionIndex ++, mStrRemoveFriend, () =>
				{
					// Asks for confirmation with the friend's login filled into the warning text;
					// only Yes sends the removal, and No just closes the box.
					MessageBoxView.CreaseSimpleTwoButton( string.Empty, string.Format( mStrRemoveFriendwarning, friendLogin ),mStrYes, () => 
					{
						SelectCharacterGame.Instance().RemoveFriend( friendGameRefID, friendLogin ) ;
					}, mStrNo, () =>
					{
					}) ;
				}) ;
			}

			// A valid friend leaves the index at 2, so slot 2 and every later slot are hidden.
			DeactivateFrom( actionIndex ) ;
		}

		private bool LoginAndCharacterValid( string login, string characterID, string gameRefID )
		{
			if ( string.IsNullOrEmpty( login ) || string.IsNullOrEmpty( characterID ) || string.IsNullOrEmpty( gameRefID ) )
				return false ;

			return true ;
		}
	}
}
