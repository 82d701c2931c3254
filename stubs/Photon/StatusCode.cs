// Stand-in for the Photon client library: connection status codes passed to IPhotonPeerListener.OnStatusChanged.
// Connect is 1024, the value the game's status handling (Launcher.OnStatusChanged) was written against; the rest are this stand-in's own choice.
namespace ExitGames.Client.Photon
{
    public enum StatusCode
    {
        ExceptionOnConnect = 1023,
        Connect = 1024,
        Disconnect = 1025,
        TimeoutDisconnect = 1027,
        DisconnectByServer = 1028,
        DisconnectByServerUserLimit = 1029,
        DisconnectByServerLogic = 1030,
    }
}
