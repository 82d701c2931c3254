namespace Common
{
    /// <summary>
    /// Kinds of auction filters; the auction keeps its filters grouped by kind.
    /// </summary>
    public enum AuctionFilterType : byte
    {
        ObjectType,
        Color,
        Workshop,
        Price,
        Level
    }
}
