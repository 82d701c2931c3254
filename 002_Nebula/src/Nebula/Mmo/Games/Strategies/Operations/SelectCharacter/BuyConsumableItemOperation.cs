namespace Nebula.Mmo.Games.Strategies.Operations.SelectCharacter
{
	/// <summary>
	/// Reply to buying a consumable: handled as the auction put, the store (credits) is asked for
	/// again on success; the purchase itself is announced by the ConsumableProductPurchased event.
	/// </summary>
	public class BuyConsumableItemOperation : PutToAuctionOperation
	{
	}
}
