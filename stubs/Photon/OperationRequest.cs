// Stand-in for the Photon client library: an operation sent by a peer to its server.
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
    public class OperationRequest
    {
        public byte OperationCode { get; set; }
        public Dictionary<byte, object> Parameters { get; set; } = new Dictionary<byte, object>();

        public override string ToString()
        {
            return "OperationRequest " + OperationCode + " (" + Parameters?.Count + " parameters)";
        }
    }
}
