// Stand-in for the game's Photon servers (master, login, select-character, game). It holds no game
// rules and no data: it accepts connects at the address it was started on, records every operation,
// answers only with what the caller registered for an operation code, can push events (to every
// connection or to chosen ones) and replies nobody asked for (the game server's spawns), and drop
// connections. It lives in-process: PhotonPeer finds it by the exact address string.
using System;
using System.Collections.Generic;

namespace ExitGames.Client.Photon.StandIn
{
    public class ServerStandIn
    {
        static readonly Dictionary<string, ServerStandIn> servers = new Dictionary<string, ServerStandIn>();

        readonly object sync = new object();
        readonly Dictionary<byte, Func<OperationRequest, OperationResponse>> answers = new Dictionary<byte, Func<OperationRequest, OperationResponse>>();
        readonly List<OperationRequest> received = new List<OperationRequest>();
        readonly List<PhotonPeer> senders = new List<PhotonPeer>();
        readonly List<PhotonPeer> peers = new List<PhotonPeer>();

        ServerStandIn(string address)
        {
            Address = address;
        }

        public string Address { get; }

        /// <summary>Every operation sent to this server, in order.</summary>
        public IReadOnlyList<OperationRequest> Received
        {
            get { lock (sync) return received.ToArray(); }
        }

        /// <summary>The connection that last sent an operation with this value under this parameter key, while it stays connected (else null).</summary>
        public PhotonPeer ConnectionOf(byte key, object value)
        {
            lock (sync)
            {
                int i = received.FindLastIndex(r => r.Parameters != null && r.Parameters.TryGetValue(key, out var sent) && Equals(sent, value));
                return i >= 0 && peers.Contains(senders[i]) ? senders[i] : null;
            }
        }

        /// <summary>How many peers are connected now.</summary>
        public int Connections
        {
            get { lock (sync) return peers.Count; }
        }

        /// <summary>Starts a server at an address such as "127.0.0.1:5055".</summary>
        public static ServerStandIn Start(string address)
        {
            if (address == null) throw new ArgumentNullException(nameof(address));
            lock (servers)
            {
                if (servers.ContainsKey(address))
                    throw new InvalidOperationException("A server stand-in is already started at " + address);
                var server = new ServerStandIn(address);
                servers.Add(address, server);
                return server;
            }
        }

        public static void StopAll()
        {
            List<ServerStandIn> all;
            lock (servers) all = new List<ServerStandIn>(servers.Values);
            foreach (var server in all) server.Stop();
        }

        /// <summary>
        /// Sets how to answer one operation code. The answer runs when the operation is sent; a null
        /// result sends no reply. The reply's OperationCode is set to the request's.
        /// </summary>
        public void Answer(byte operationCode, Func<OperationRequest, OperationResponse> answer)
        {
            lock (sync) answers[operationCode] = answer;
        }

        /// <summary>What is pushed or sent while a server answers, each through the server it was made on.</summary>
        [ThreadStatic] static List<Action> answering;

        /// <summary>Sends an event to every connected peer; one pushed while answering goes after the reply, as a server sends it.</summary>
        public void Push(EventData ev)
        {
            if (answering != null) { answering.Add(() => Push(ev)); return; }
            foreach (var peer in Peers()) peer.DeliverEvent(ev);
        }

        /// <summary>Sends an event to those of the given connections still connected here; one pushed while answering goes after the reply.</summary>
        public void Push(EventData ev, ICollection<PhotonPeer> to)
        {
            if (answering != null) { answering.Add(() => Push(ev, to)); return; }
            foreach (var peer in Peers()) if (to.Contains(peer)) peer.DeliverEvent(ev);
        }

        /// <summary>
        /// Sends a reply nobody asked for to every connected peer, as the game server sends the
        /// replies of the objects it spawns (SpawnItem); one sent while answering goes after the
        /// reply, in order with the pushed events.
        /// </summary>
        public void Reply(OperationResponse response)
        {
            if (answering != null) { answering.Add(() => Reply(response)); return; }
            foreach (var peer in Peers()) peer.DeliverResponse(response);
        }

        /// <summary>Drops every connection; each peer gets the reason as its status.</summary>
        public void Drop(StatusCode reason)
        {
            List<PhotonPeer> dropped;
            lock (sync)
            {
                dropped = new List<PhotonPeer>(peers);
                peers.Clear();
            }
            foreach (var peer in dropped) peer.Dropped(this, reason);
        }

        /// <summary>Unregisters the server; peers still connected see a timeout.</summary>
        public void Stop()
        {
            lock (servers)
            {
                if (servers.TryGetValue(Address, out var current) && current == this) servers.Remove(Address);
            }
            Drop(StatusCode.TimeoutDisconnect);
        }

        internal static ServerStandIn Find(string address)
        {
            if (address == null) return null;
            lock (servers) return servers.TryGetValue(address, out var server) ? server : null;
        }

        internal void Attach(PhotonPeer peer)
        {
            lock (sync) peers.Add(peer);
        }

        internal void Detach(PhotonPeer peer)
        {
            lock (sync) peers.Remove(peer);
        }

        internal void Receive(PhotonPeer peer, OperationRequest request)
        {
            Func<OperationRequest, OperationResponse> answer;
            lock (sync)
            {
                received.Add(request);
                senders.Add(peer);
                answers.TryGetValue(request.OperationCode, out answer);
            }
            var pushed = answering = new List<Action>();
            OperationResponse response;
            try { response = answer?.Invoke(request); }
            finally { answering = null; }
            if (response != null)
            {
                response.OperationCode = request.OperationCode;
                peer.DeliverResponse(response);
            }
            foreach (var send in pushed) send();
        }

        List<PhotonPeer> Peers()
        {
            lock (sync) return new List<PhotonPeer>(peers);
        }
    }
}
