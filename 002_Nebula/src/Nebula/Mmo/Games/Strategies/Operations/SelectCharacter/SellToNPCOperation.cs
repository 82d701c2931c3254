namespace Nebula.Mmo.Games.Strategies.Operations.SelectCharacter
{
	/// <summary>
	/// Reply to selling items to the vendor: handled as the auction put, the store (credits) is
	/// asked for again on success.
	/// </summary>
	public class SellToNPCOperation : PutToAuctionOperation
	{
	}
}
