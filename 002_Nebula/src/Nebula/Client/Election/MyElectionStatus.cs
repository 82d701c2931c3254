namespace Nebula.Client.Election
{
    /// <summary>
    /// The selected character's part in the commander election: registered as a candidate, voted.
    /// </summary>
    public class MyElectionStatus
    {
        public bool candidate { get; set; }
        public bool voted { get; set; }
    }
}
