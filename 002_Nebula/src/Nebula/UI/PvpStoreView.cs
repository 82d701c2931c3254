/*
 * Runs the modal PvP store panel. On enable it subscribes to the store and points events, asks for
 * the store, and fills the warning and points texts. When the store arrives, it rebuilds one
 * PvpStoreItemView per item under content. When points change, it refreshes the texts and each
 * row's price and button. The event subscriptions last only while the panel is enabled.
 */
using Nebula.Mmo.Games;
using Game.Space;
using Nebula.Keyboard;
using Nebula.Resources;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Nebula.UI
{
    public class PvpStoreView : BaseView, IModalView
    {
        public Button closeButton;
        public Transform content;
        public GameObject itemViewPrefab;
        public Text warningText;
        public Text pvpPointsText;

        string strPvpAccess;
        string strYouHave;

        bool resourceLoaded = false;

        private readonly List<PvpStoreItemView> mViews = new List<PvpStoreItemView>();

        private void LoadResources()
        {
            // Localized strings are fetched once, on the first enable, and kept for later enables.
            if (resourceLoaded) return;
            resourceLoaded = true;

            strPvpAccess = Singleton<NRes>.Get.strings.Get("pvp_store_access");
            strYouHave = Singleton<NRes>.Get.strings.Get("pvp_pts");
        }

        void OnEnable()
        {
            LoadResources();

            // Handlers are attached before GetPvpStore so the reply event already has a listener
            // when it is raised.
            UnityEvents.PvpStoreReceived += UnityEvents_PvpStoreReceived;
            UnityEvents.PvpPointsUpdated += UnityEvents_PvpPointsUpdated;

            SelectCharacterGame.Instance().GetPvpStore();

            SetupTexts();

            closeButton.SetSingleListener(() =>
            {
                Singleton<AudioControloller>.Get.PlayUI(UISoundType.ButtonClick);
                Singleton<MainCanvas>.Get.Destroy(CanvasPanelType.PvpStore);
            });

            // The panel sound plays only when the audio controller exists.
            if (Singleton<AudioControloller>.Get)
                Singleton<AudioControloller>.Get.PlayUI(UISoundType.Panel);
        }

        void OnDisable()
        {
            UnityEvents.PvpStoreReceived -= UnityEvents_PvpStoreReceived;
            UnityEvents.PvpPointsUpdated -= UnityEvents_PvpPointsUpdated;
        }

        private void SetupTexts()
        {
            // Players below level 5 see the access warning, and others see an empty line.
            if (SelectCharacterGame.Instance().playerLevel >= 5)
            {
                warningText.text = string.Empty;
            }
            else
            {                
                warningText.text = strPvpAccess;
            }
            // strYouHave is used as a format string, with the current PvP points as its argument.
            pvpPointsText.text = string.Format(strYouHave, GameData.instance.store.pvpPoints);
        }

        private void UnityEvents_PvpPointsUpdated(int old, int current)
        {
            SetupTexts();
            UpdateViews();
        }

        private void UnityEvents_PvpStoreReceived()
        {
            CreateViews();
        }

        private void CreateViews()
        {
            // Old rows are destroyed before rebuilding, so a repeated store reply does not
            // duplicate items; the gameObject check skips rows already destroyed elsewhere.
            foreach (var view in mViews)
            {
                if (view.gameObject)
                    Destroy(view.gameObject);
            }
            mViews.Clear();

            var items = GameData.instance.pvpStore.items;
            foreach (var item in items)
            {
                GameObject viewGo = Instantiate(itemViewPrefab);
                // Passing false keeps the prefab's local layout instead of keeping its world
                // position.
                viewGo.transform.SetParent(content, false);
                viewGo.GetComponent<PvpStoreItemView>().SetItem(item);

                mViews.Add(viewGo.GetComponent<PvpStoreItemView>());
            }
        }

        private void UpdateViews()
        {
            foreach (var view in mViews)
            {
                view.UpdateDynamic();
            }
        }

        #region IModalView
        public void OnCommand(KeyboardCommand command)
        {
            // Escape goes through the close button, so it plays the same click and closes the
            // panel the same way.
            if (command.code == KeyCode.Escape && closeButton)
                closeButton.SubmitMe();
        }
        #endregion
    }
}
