using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client.Inventory
{
    /// <summary>
    /// The character's bank: an inventory replaced as a whole by each bank table the server sends
    /// (keys as for ClientInventory).
    /// </summary>
    public class ClientBank : ClientInventory
    {
        public void SetFromBank(Hashtable info)
        {
            Clear();
            ParseInfo(info);
        }
    }
}
