// Stand-in for the Photon client library: an event pushed by the server to a peer.
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
    public class EventData
    {
        public byte Code { get; set; }
        public Dictionary<byte, object> Parameters { get; set; } = new Dictionary<byte, object>();

        /// <summary>Parameter by code; null when the event does not hold it.</summary>
        public object this[byte parameterCode]
        {
            get { return Parameters != null && Parameters.TryGetValue(parameterCode, out var value) ? value : null; }
            set { Parameters[parameterCode] = value; }
        }

        public override string ToString()
        {
            return "EventData " + Code + " (" + Parameters?.Count + " parameters)";
        }
    }
}
