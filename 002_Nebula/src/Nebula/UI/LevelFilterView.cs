/*
 * Builds a level filter from the two input fields it inherits from PriceFilterView, so it also
 * inherits that class's 1 to 100000 validity range. A field that fails to parse gives 0, because
 * int.TryParse sets its output to 0 on failure.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Game.Space;
using Nebula.Client;
using Auction = Nebula.Client.Auction;

namespace Nebula.UI {

    public class LevelFilterView : PriceFilterView {

        public override Auction.AuctionFilter GetFilter() {

            int minLevel;
            TryGetNumber(minPriceText, out minLevel);

            int maxLevel;
            TryGetNumber(maxPriceText, out maxLevel);           

            return (new Auction.LevelFilter() {
                minLevel = minLevel,
                maxLevel = maxLevel
            });

        }

    }

}
