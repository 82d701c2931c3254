// Stand-in for the Photon client library: the hashtable type carried in operation and event parameters.
namespace ExitGames.Client.Photon
{
    public class Hashtable : System.Collections.Hashtable
    {
        public Hashtable() { }
    }
}
