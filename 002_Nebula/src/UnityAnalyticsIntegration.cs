using System.Collections.Generic;
using Game.Space;
using UnityEngine.Analytics;

/// <summary>
/// Sends the game's own analytics events; present where a scene holds it.
/// </summary>
public class UnityAnalyticsIntegration : Singleton<UnityAnalyticsIntegration>
{
    public void CustomEvent_AuctionPut(string itemType, int price)
    {
        Analytics.CustomEvent("auction put", new Dictionary<string, object> { { "item_type", itemType }, { "price", price } });
    }
}
