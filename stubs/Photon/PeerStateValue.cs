// Stand-in for the Photon client library: the state of a PhotonPeer's connection.
namespace ExitGames.Client.Photon
{
    public enum PeerStateValue : byte
    {
        Disconnected = 0,
        Connecting = 1,
        Connected = 2,
        Disconnecting = 3,
    }
}
