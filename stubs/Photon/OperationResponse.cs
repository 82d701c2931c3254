// Stand-in for the Photon client library: a server's answer to an operation.
namespace ExitGames.Client.Photon
{
    public class OperationResponse
    {
        public byte OperationCode { get; set; }
        public short ReturnCode { get; set; }
        public string DebugMessage { get; set; }
        public ParameterDictionary Parameters { get; set; } = new ParameterDictionary();

        public override string ToString()
        {
            return "OperationResponse " + OperationCode + ": ReturnCode=" + ReturnCode + " (" + DebugMessage + ")";
        }
    }
}
