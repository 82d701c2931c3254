// Stand-in for the Photon client library: an event pushed by the server to a peer.
namespace ExitGames.Client.Photon
{
    public class EventData
    {
        public byte Code { get; set; }
        public ParameterDictionary Parameters { get; set; } = new ParameterDictionary();

        public override string ToString()
        {
            return "EventData " + Code + " (" + Parameters?.Count + " parameters)";
        }
    }
}
