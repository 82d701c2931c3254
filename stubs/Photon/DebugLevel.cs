// Stand-in for the Photon client library: how much the peer reports through IPhotonPeerListener.DebugReturn.
namespace ExitGames.Client.Photon
{
    public enum DebugLevel : byte
    {
        Off = 0,
        Error = 1,
        Warning = 2,
        Info = 3,
        All = 5,
    }
}
