/*
 * Filter control that yields a WorkshopFilter for the workshop value set on this component.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Game.Space;
using Nebula.Client;
using Auction = Nebula.Client.Auction;

namespace Nebula.UI {

    public class WorkshopFilterView : BaseFilterView {

        public Common.Workshop workshop;

        public override Auction.AuctionFilter GetFilter() {

            return new Auction.WorkshopFilter() { workshop = workshop };

        }

    }

}
