/*
 * Screen with a store button and a play button; Start wires each button to its handler, and the
 * store handler destroys all managed singletons before loading the "store" scene.
 */
using UnityEngine;
using Nebula.UI;
using Nebula;
using Nebula.Client;
using UnityEngine.UI;

namespace Nebula.UI
{
    public class GameTimeView : BaseView
    {
        public Button storeButton;
        public Button playButton;

        private bool resourcesLoaded;
        private string msResRemainHours;

        private void OnEnable()
        {
        }

        private void OnDisable()
        {

        }

        void Start()
        {
            storeButton.SetSingleListener(OnStoreButton);
            playButton.SetSingleListener(OnPlayButton);
        }      

        void OnStoreButton()
        {
            SingletonManager.ManagedDestroyAll();

            Application.LoadLevel("store");
        }

        void OnPlayButton()
        {
        }
    }
}
