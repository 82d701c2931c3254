/*
 * Adds or removes an auction filter for one object type, depending on the state of the Toggle on
 * the same GameObject.
 */
using UnityEngine;
using UnityEngine.UI;
using Nebula.Client.Auction;
using Common;

namespace Nebula.Test
{
    public class TestObjectTypeFilter : MonoBehaviour
    {
        public AuctionObjectType objectType;

        public void OnValueChanged()
        {
            // A new filter is created on every call, so the type set in the inspector is read at
            // the moment the toggle changes.
            ObjectTypeFilter filter = new ObjectTypeFilter() { objectType = objectType };
            // Needs a Toggle component on this GameObject; without one, GetComponent returns null
            // and reading isOn throws.
            if (GetComponent<Toggle>().isOn)
            {
                GameData.instance.auction.SetFilter(filter);
            }else
            {
                GameData.instance.auction.RemoveFilter(filter);
            }
        }
    }
}
