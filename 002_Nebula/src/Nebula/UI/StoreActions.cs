/*
 * Sets up the store action buttons from the current selection in the linked MyStoreView. With no
 * selection it calls DeactivateFrom(0) and returns. Otherwise button 0 opens the edit price panel
 * and button 1 sends a remove request for the selected storeItemID.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Game.Space;
using Nebula.Client;
using Nebula.Mmo.Games;

namespace Nebula.UI {

    public class StoreActions : BaseActions {


        public MyStoreView store;

        bool mResourceLoaded = false;

        void LoadResources() {

            // Only sets the flag; no resources are loaded.
            if(!mResourceLoaded) {

                mResourceLoaded = true;

            }

        }

        public void UpdateButtons() {

            LoadResources();            

            if(store.selected == null) {

                DeactivateFrom(0);
                return;                

            }
            
            SetButton(0, HudUtils.instance.mStrResEditPrice, () => {

                // Checks the selection again at click time because it can change after the buttons
                // are set up.
                if(store.selected != null) {

                    MainCanvas.Get.Show(CanvasPanelType.EditPriceView, store.selected);

                }

            });

            SetButton(1, HudUtils.instance.mStrResDeleteFromAuction, () => {

                SelectCharacterGame.Instance().RemoveAuctionItem(store.selected.storeItemID);                

            });
        }

    }

}
