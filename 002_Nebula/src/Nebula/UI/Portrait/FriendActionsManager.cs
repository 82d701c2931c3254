/*
 * Reads the friend selected in the source view carried by HudActionsView.Data and fills two
 * buttons: start chat, then remove friend. The remaining buttons are hidden. If the data is
 * missing or incomplete, every button is hidden and the actions panel closes.
 */
using Common;
using Nebula.Mmo.Games;
using Nebula.UI.Base;
using UnityEngine.UI;

namespace Nebula.UI.Portrait
{
    /// <summary>
    /// Actions for the friend selected in a friend list: start a private chat, remove the friend
    /// after a confirmation. A friend without login, character or game reference gets none.
    /// </summary>
    public class FriendActionsManager : BaseItemActionsManager
    {
        public FriendActionsManager(Button[] buttons, HudActionsView.Data data)
            : base(buttons, data)
        {
        }

        public override void Setup()
        {
            // The source must pass CheckData and must be a FriendCollectionViewBase; otherwise
            // view is null.
            var view = CheckData() ? data.source as FriendCollectionViewBase : null;
            var friend = view == null ? null : view.selectedFriend;
            // The actions below need all three strings: login and character ID for the chat, and
            // game reference and login for the removal.
            if (friend == null || string.IsNullOrEmpty(friend.login) || string.IsNullOrEmpty(friend.characterID) || string.IsNullOrEmpty(friend.gameRefID))
            {
                DeactivateFrom(0);
                CloseSelf();
                return;
            }

            StartIndex();
            SetButton(current, HudUtils.instance.mStrStartChat, () =>
            {
                // The chat opens as a private user-to-user chat addressed to the friend's
                // character.
                MainCanvas.Get.Show(CanvasPanelType.ChatView, new ChatPanel.ChatInitData
                {
                    group = ChatGroup.PrivateUserToUser,
                    receiverCharacterID = friend.characterID,
                    receiverLogin = friend.login,
                    characterName = friend.characterName
                }, null);
                // After the chat is shown, the panel hub is destroyed and then the actions panel
                // closes.
                MainCanvas.Get.Destroy(CanvasPanelType.PanelHub);
                CloseSelf();
            });
            Next();
            SetButton(current, HudUtils.instance.mStrRemoveFriend, () =>
            {
                // The friend's login is inserted into the warning. Yes sends the removal, and No
                // has an empty action that only closes the box. The actions panel closes at once,
                // without waiting for the answer.
                MessageBoxView.CreaseSimpleTwoButton(string.Empty, string.Format(HudUtils.instance.mStrRemoveFriendwarning, friend.login),
                    HudUtils.instance.mStrYes, () => SelectCharacterGame.Instance().RemoveFriend(friend.gameRefID, friend.login),
                    HudUtils.instance.mStrNo, () => { });
                CloseSelf();
            });
            DeactivateNext();
        }
    }
}
