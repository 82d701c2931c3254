/*
 * Shows how many notifications are still unhandled on a button. It shows the count and a highlight
 * colour when the count is non-zero, and otherwise clears the text and restores the original
 * colour. Both notification events just re-read the count from GameData.
 */
using UnityEngine.UI;
using UnityEngine;
using Nebula.Mmo.Games;
using Nebula.Keyboard;
using Game.Space;

namespace Nebula.UI
{
    public class NotificationButton : MonoBehaviour
    {
        public Text newNotificationCountText;
        public Image buttonImage;
        private Color mDefaultColor;

        private bool mDefaultColorSetted;

        void OnEnable()
        {
            // The default colour is captured only on the first enable. A later enable may happen
            // while the button is highlighted, and that colour must not be captured as the
            // default.
            if (!mDefaultColorSetted)
            {
                mDefaultColorSetted = true;
                mDefaultColor = buttonImage.color;
            }
            Events.NewNotificationFired += Events_NewNotificationFired;
            Events.NotificationsUpdated += Events_NotificationsUpdated;
            UpdateView();
        }

        void OnDisable()
        {
            Events.NewNotificationFired -= Events_NewNotificationFired;
            Events.NotificationsUpdated -= Events_NotificationsUpdated;
        }

        private void Events_NotificationsUpdated()
        {
            UpdateView();
        }

        /// <summary>
        /// The newMessages argument is ignored; the count always comes from GameData.
        /// </summary>
        private void Events_NewNotificationFired(int newMessages)
        {
            UpdateView();
        }

        private void UpdateView()
        {
            int notHandledCount = GameData.instance.notifications.notHandledCount;

            if (notHandledCount != 0)
            {
                newNotificationCountText.text = notHandledCount.ToString();
                buttonImage.color = Utils.RGB(128, 128, 194);
            }
            else
            {
                newNotificationCountText.text = string.Empty;
                buttonImage.color = mDefaultColor;
            }
        }
    }
}
