// Stand-in for the Photon client library: a server's answer to an operation.
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
    public class OperationResponse
    {
        public byte OperationCode { get; set; }
        public short ReturnCode { get; set; }
        public string DebugMessage { get; set; }
        public Dictionary<byte, object> Parameters { get; set; } = new Dictionary<byte, object>();

        /// <summary>Parameter by code; null when the response does not hold it.</summary>
        public object this[byte parameterCode]
        {
            get { return Parameters != null && Parameters.TryGetValue(parameterCode, out var value) ? value : null; }
            set { Parameters[parameterCode] = value; }
        }

        public override string ToString()
        {
            return "OperationResponse " + OperationCode + ": ReturnCode=" + ReturnCode + " (" + DebugMessage + ")";
        }
    }
}
