/*
 * Runs the auction filter dialog, which holds a list of BaseFilterView controls. On Start it
 * switches on the controls that match the filters already stored in GameData.instance.auction.
 * Apply writes each control's filter into the auction data or removes it, asks for the current
 * auction page and closes the dialog. Reset removes and clears every control's filter and asks for
 * the page again, but leaves the dialog open. Escape closes the dialog without applying anything.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Game.Space;
using Nebula.Client;
using Nebula.Mmo.Games;
using Auction = Nebula.Client.Auction;

namespace Nebula.UI {

    public class FiltersView : BaseView, IModalView {

        public System.Collections.Generic.List<BaseFilterView> filters = new System.Collections.Generic.List<BaseFilterView>();

        void Start() {

            SetFilter();

        }

        public void OnApplyButton() {

            foreach(var f in filters) {

                // A control without a valid filter has its filter removed, so clearing an input
                // drops a filter that was applied earlier.
                if(f.hasFilter) {

                    GameData.instance.auction.SetFilter(f.GetFilter());

                }
                else {

                    GameData.instance.auction.RemoveFilter(f.GetFilter());

                }

            }

            // The filtersChanged flag from the auction data goes with the request.
            SelectCharacterGame.Instance().GetCurrentAuctionPage(GameData.instance.auction.filtersChanged);

            MainCanvas.Get.Destroy(CanvasPanelType.FiltersView);

        }

        public void OnResetFiltersButton() {

            foreach(var f in filters) {

                GameData.instance.auction.RemoveFilter(f.GetFilter());

                f.ResetFilter();

            }

            SelectCharacterGame.Instance().GetCurrentAuctionPage(GameData.instance.auction.filtersChanged);

        }

        public void OnCloseButton() {

            MainCanvas.Get.Destroy(CanvasPanelType.FiltersView);

        }

        void SetFilter() {

            // filters maps to lists of filters, and every stored filter is visited.
            foreach(var ffff in GameData.instance.auction.filters) {

                foreach(var f in ffff.Value) {

                    // Only object type, color and workshop filters are copied back to controls;
                    // other types fall through the switch.
                    switch((Common.AuctionFilterType)f.filterType) {

                        case Common.AuctionFilterType.ObjectType:

                            SetObjectTypeFilter(f as Auction.ObjectTypeFilter);

                            break;

                        case Common.AuctionFilterType.Color:

                            SetColorFilter(f as Auction.ColorFilter);

                            break;

                        case Common.AuctionFilterType.Workshop:

                            SetWorkshopFilter(f as Auction.WorkshopFilter);

                            break;

                    }

                }

            }



        }

        void SetObjectTypeFilter(Auction.ObjectTypeFilter f) {

            foreach(var ff in filters) {

                // Matches on both the view type and its objectType, so only controls that carry
                // the same value are switched on.
                if(ff is ObjectTypeFilterView && f.objectType == (ff as ObjectTypeFilterView).objectType) {

                    ff.Set();

                }

            }

        }

        void SetColorFilter(Auction.ColorFilter f) {

            foreach(var ff in filters) {

                if(ff is ColorFilterView && f.color == (ff as ColorFilterView).color) {

                    ff.Set();

                }

            }

        }

        void SetWorkshopFilter(Auction.WorkshopFilter f) {

            foreach(var ff in filters) {

                if(ff is WorkshopFilterView && f.workshop == (ff as WorkshopFilterView).workshop) {

                    ff.Set();

                }

            }

        }

        public void OnCommand(Keyboard.KeyboardCommand command) {

            if(command.code == KeyCode.Escape) {

                OnCloseButton();

            }

        }

    }

}
