// Stand-in for the Photon client library: a client connection. It talks only to the in-process
// ServerStandIn started at the address it connects to; callbacks are queued and delivered, in order,
// to the listener on the thread that calls Service().
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon.StandIn;

namespace ExitGames.Client.Photon
{
    public class PhotonPeer
    {
        readonly IPhotonPeerListener listener;
        readonly Queue<Action> queue = new Queue<Action>();
        ServerStandIn server;

        public PhotonPeer(IPhotonPeerListener listener, ConnectionProtocol protocol)
        {
            this.listener = listener ?? throw new ArgumentNullException(nameof(listener));
            UsedProtocol = protocol;
        }

        public ConnectionProtocol UsedProtocol { get; }
        public PeerStateValue PeerState { get; private set; }
        public DebugLevel DebugOut { get; set; } = DebugLevel.Error;

        /// <summary>
        /// Starts connecting. Returns false only when the peer is not disconnected. The result
        /// (Connect, or ExceptionOnConnect then Disconnect) arrives on the next Service().
        /// </summary>
        public bool Connect(string serverAddress, string applicationName)
        {
            if (PeerState != PeerStateValue.Disconnected)
            {
                Report(DebugLevel.Warning, "Connect() called while " + PeerState);
                return false;
            }
            PeerState = PeerStateValue.Connecting;
            server = ServerStandIn.Find(serverAddress);
            if (server == null)
            {
                Post(() => listener.OnStatusChanged(StatusCode.ExceptionOnConnect));
                PostStatus(StatusCode.Disconnect);
                return true;
            }
            server.Attach(this);
            Post(() =>
            {
                if (PeerState != PeerStateValue.Connecting) return;
                PeerState = PeerStateValue.Connected;
                listener.OnStatusChanged(StatusCode.Connect);
            });
            return true;
        }

        /// <summary>Closes the connection; Disconnect arrives on the next Service().</summary>
        public void Disconnect()
        {
            // Without a server link the peer is disconnected or a disconnect status is already queued.
            if (server == null) return;
            server.Detach(this);
            server = null;
            PeerState = PeerStateValue.Disconnecting;
            PostStatus(StatusCode.Disconnect);
        }

        /// <summary>Delivers the callbacks queued before this call, in order.</summary>
        public void Service()
        {
            int count;
            lock (queue) count = queue.Count;
            for (int i = 0; i < count; i++)
            {
                Action callback;
                lock (queue)
                {
                    if (queue.Count == 0) return;
                    callback = queue.Dequeue();
                }
                callback();
            }
        }

        public bool OpCustom(byte customOpCode, Dictionary<byte, object> customOpParameters, bool sendReliable)
        {
            return OpCustom(customOpCode, customOpParameters, sendReliable, 0);
        }

        /// <summary>Sends an operation; false when not connected. Any answer arrives on a later Service().</summary>
        public bool OpCustom(byte customOpCode, Dictionary<byte, object> customOpParameters, bool sendReliable, byte channelId)
        {
            var target = server;
            if (PeerState != PeerStateValue.Connected || target == null)
            {
                Report(DebugLevel.Error, "OpCustom(" + customOpCode + ") called while not connected");
                return false;
            }
            target.Receive(this, new OperationRequest { OperationCode = customOpCode, Parameters = customOpParameters });
            return true;
        }

        internal void DeliverResponse(OperationResponse response)
        {
            Post(() => listener.OnOperationResponse(response));
        }

        internal void DeliverEvent(EventData eventData)
        {
            Post(() => listener.OnEvent(eventData));
        }

        /// <summary>Called by the server when it drops this peer.</summary>
        internal void Dropped(ServerStandIn from, StatusCode reason)
        {
            if (server != from) return;
            server = null;
            PostStatus(reason);
        }

        void PostStatus(StatusCode code)
        {
            Post(() =>
            {
                PeerState = PeerStateValue.Disconnected;
                listener.OnStatusChanged(code);
            });
        }

        void Post(Action callback)
        {
            lock (queue) queue.Enqueue(callback);
        }

        void Report(DebugLevel level, string message)
        {
            if (level <= DebugOut) listener.DebugReturn(level, message);
        }
    }
}
