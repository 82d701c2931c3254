using WebBackend;

namespace Nebula.Example
{
    /// <summary>
    /// The host's web backend stand-in on loopback, with the game's fixed web hosts pointed at it and
    /// the select-character server's characters as its character list.
    /// </summary>
    public static class Web
    {
        public static WebBackendStandIn Backend { get; private set; }

        /// <summary>Starts the backend once per process; each call maps the hosts to it again and forgets its requests.</summary>
        public static WebBackendStandIn Start()
        {
            if (Backend == null) Backend = WebBackendStandIn.Start();
            Backend.Characters = Servers.CharactersOf;
            WebBackendStandIn.MapGameHosts(Backend.BaseAddress);
            Backend.ClearRequests();
            return Backend;
        }
    }
}
