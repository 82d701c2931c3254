/*
 * Filter control with minimum and maximum number inputs that yields a PriceFilter. hasFilter
 * reports a usable filter only when both fields parse and 1 ≤ min ≤ max ≤ 100000; for example, 10
 * and 5 gives false. FiltersView reads hasFilter to decide whether to set or remove the filter.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Game.Space;
using Nebula.Client;
using Auction = Nebula.Client.Auction;

namespace Nebula.UI {

    public class PriceFilterView : BaseFilterView {
        
        public InputField minPriceText;
        public InputField maxPriceText;

        /// <summary>
        /// Overrides the base Start and does nothing.
        /// </summary>
        public override void Start() {


        }

        public override bool hasFilter {

            get {

                int minVal = 0;
                if(TryGetNumber(minPriceText, out minVal)) {

                    int maxVal = 0;
                    // min ≥ 1 together with min ≤ max also forces max ≥ 1, so 0 and 0 is rejected.
                    if(TryGetNumber(maxPriceText, out maxVal) && minVal <= maxVal && maxVal <= 100000 && minVal >= 1) {

                        return true;

                    }

                }

                return false;

            }

        }

        public override void ResetFilter() {

            minPriceText.text = string.Empty;
            maxPriceText.text = string.Empty;

        }

        /// <summary>
        /// Empty, so FiltersView.SetFilter has no effect on price inputs.
        /// </summary>
        public override void Set() {


        }

        public override Auction.AuctionFilter GetFilter() {

            int minPrice;
            // The return value is ignored, so unparsed fields give 0 in the filter.
            TryGetNumber(minPriceText, out minPrice);


            int maxPrice;
            TryGetNumber(maxPriceText, out maxPrice);


            return (new Auction.PriceFilter() {
                minPrice = minPrice,
                maxPrice = maxPrice
            });

            
        }

        protected bool TryGetNumber(InputField txt, out int number) {

            return int.TryParse(txt.text, out number);

        }

    }

}
