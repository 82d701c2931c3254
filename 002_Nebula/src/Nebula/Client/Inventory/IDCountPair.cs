namespace Nebula.Client.Inventory
{
    /// <summary>
    /// An inventory object id with a count, e.g. one attachment of a mail message.
    /// </summary>
    public class IDCountPair
    {
        public string ID { get; set; }
        public int count { get; set; }
    }
}
