// Stand-in for the Photon client library: the transport a peer is created for (kept, not used: the stand-in is in-process).
namespace ExitGames.Client.Photon
{
    public enum ConnectionProtocol : byte
    {
        Udp = 0,
    }
}
