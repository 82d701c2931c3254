/*
 * Hosts the coalition window, with four toggles that each show or hide their own sub-panel.
 * Enabling the window asks the game for guild data. The toggle handlers are public and are not
 * subscribed in this code. Each one reads its toggle's isOn and activates or deactivates the
 * matching panel, independently of the others.
 */
using Nebula.Client;
using Nebula.Mmo.Games;
using Nebula.Client.Guilds;
using UnityEngine;
using UnityEngine.UI;
using Game.Space;

namespace Nebula.UI
{
    public class CoalitionView : BaseView
    {
        public Toggle myCoalitionToggle;
        public Toggle findCoalitionToggle;
        public Toggle myFriendsToggle;
        public Toggle raceStatsToggle;

        public GameObject myCoalitionView;
        public GameObject findCoaltionView;
        public GameObject myFriendsView;
        public GameObject raceStatsView;

        public void OnCloseButtonClick()
        {
        }

        /// <summary>
        /// Requests guild data every time the window becomes active, so reopening it refreshes the
        /// guild information.
        /// </summary>
        private void OnEnable()
        {
            SelectCharacterGame.Instance().GetGuild(0);
        }

        private void OnDisable()
        {
        }

        /// <summary>
        /// Reads the toggle's current state instead of taking a parameter, so it works as a
        /// parameterless UI event and gives the same result however often it is called.
        /// </summary>
        public void OnMyCoalitionToggle()
        {
            if (myCoalitionToggle.isOn) {
                myCoalitionView.ActivateSelf();
            } else {
                myCoalitionView.DeactivateSelf();
            }
        }

        public void OnFindCoalitionToggle()
        {
            if (findCoalitionToggle.isOn) {
                findCoaltionView.ActivateSelf();
            } else {
                findCoaltionView.DeactivateSelf();
            }
        }

        public void OnFriendsViewToggle()
        {
            if (myFriendsToggle.isOn) {
                myFriendsView.ActivateSelf();
            } else {
                myFriendsView.DeactivateSelf();
            }
        }

        public void OnRaceStatsViewToggle()
        {
            if (raceStatsToggle.isOn) {
                raceStatsView.ActivateSelf();
            } else {
                raceStatsView.DeactivateSelf();
            }
        }
    }
}
