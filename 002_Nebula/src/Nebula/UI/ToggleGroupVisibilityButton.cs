/*
 * Button that opens or closes the group and shows which state it is in. UpdateButton makes it
 * clickable only for the group leader and shows either the opened or the closed image along with
 * the matching label. OnButton asks SelectCharacterGame to flip the group's opened flag. The
 * display itself changes only when UpdateButton runs again, for example during MyGroupView's
 * refresh.
 */
namespace Nebula.UI
{
    using UnityEngine;
    using UnityEngine.UI;

    using Nebula.Mmo.Games;

    public class ToggleGroupVisibilityButton : MonoBehaviour
    {
        public Image    openedImage;
        public Image    closedImage;
        public Text     buttonText;
        public Button   button;

        /// <summary>
        /// The interactable flag and the images are written only when they differ from the wanted
        /// state.
        /// </summary>
        public void UpdateButton ()
        {
            if (IAmLeader())
            {
                if (!button.interactable)
                    button.interactable = true;
            }
            else
            {
                if (button.interactable)
                    button.interactable = false;
            }

            if (GroupIsOpened())
            {
                EnableOpenedImage();
                DisableClosedImage();
            }
            else
            {
                DisableOpenedImage();
                EnableClosedImage();
            }
        }

        /// <summary>
        /// Sends the inverted current flag, so an opened group is requested closed and a closed one
        /// opened; only the leader can send the request.
        /// </summary>
        public void OnButton ()
        {
            if (IAmLeader())
            {
                SelectCharacterGame.Instance().SetGroupOpened(!GameData.instance.group.opened);
            }
        }

        /// <summary>
        /// Leader means the selected character's id equals the group leader's characterID; a
        /// missing group or leader counts as not the leader.
        /// </summary>
        bool IAmLeader()
        {
            var group = GameData.instance.group;
            if (group != null && group.leader != null)
                return SelectCharacterGame.Instance().PlayerCharacters.SelectedCharacterId == GameData.instance.group.leader.characterID;

            return false;
        }

        bool GroupIsOpened()
        {
            return GameData.instance.group.opened;
        }

        /// <summary>
        /// The label is written only when the image actually turns on, so the text changes only on
        /// a state transition.
        /// </summary>
        void EnableOpenedImage()
        {
            if (!openedImage.gameObject.activeSelf)
            {
                openedImage.gameObject.SetActive(true);
                buttonText.text = HudUtils.instance.mStrGroupOpened;
            }
        }

        void DisableOpenedImage ()
        {
            if (openedImage.gameObject.activeSelf)
                openedImage.gameObject.SetActive(false);
        }

        void EnableClosedImage ()
        {
            if(!closedImage.gameObject.activeSelf)
            {
                closedImage.gameObject.SetActive(true);
                buttonText.text = HudUtils.instance.mStrGroupClosed;
            }
        }

        void DisableClosedImage()
        {
            if (closedImage.gameObject.activeSelf)
                closedImage.gameObject.SetActive(false);
        }

    }

}
