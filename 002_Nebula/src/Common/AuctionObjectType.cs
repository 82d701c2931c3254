namespace Common
{
    /// <summary>
    /// Object kind an auction object-type filter asks for. Each filter toggle carries its value
    /// as set on the view; the server reads the number.
    /// </summary>
    public enum AuctionObjectType : byte
    {
    }
}
