/*
 * Filter control that yields an ObjectTypeFilter for the objectType set on this component.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Game.Space;
using Nebula.Client;
using Auction = Nebula.Client.Auction;

namespace Nebula.UI {

    public class ObjectTypeFilterView : BaseFilterView {

        public Common.AuctionObjectType objectType;

        public override Auction.AuctionFilter GetFilter() {

            return new Auction.ObjectTypeFilter() { objectType = objectType };

        }

    }

}
