// Stand-in for the Photon client library: how much the peer reports through IPhotonPeerListener.DebugReturn.
namespace ExitGames.Client.Photon
{
    public enum DebugLevel : byte
    {
        Error = 1,
        Warning = 2,
    }
}
