/*
 * Holds a client-side inventory for a workhouse station, built from a Photon Hashtable: the
 * constructor calls LoadInfo, which creates the inventory once, empties it and refills it from the
 * nested hash under key 47.
 */
using ExitGames.Client.Photon;
namespace Nebula.Client
{
    public class ClientWorkhouseStation
    {
        private Nebula.ClientInventory stationInventory;
        public ClientWorkhouseStation(Hashtable info)
        {
            LoadInfo(info);
        }
        public void LoadInfo(Hashtable info)
        {
            if ((this.stationInventory == null))
            {
                this.stationInventory = new Nebula.ClientInventory();
            }
            this.stationInventory.Clear();
            this.stationInventory.ParseInfo(info.GetValueHash(47));
        }
        // 仓库存储
        public Nebula.ClientInventory StationInventory
        {
            get
            {
                return stationInventory;
            }
        }

        /// <summary>
        /// Needs no null check, because the constructor runs LoadInfo, which creates the inventory.
        /// </summary>
        public void Clear()
        {
            stationInventory.Clear();
        }
    }
}
