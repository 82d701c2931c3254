using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client.Election
{
    /// <summary>
    /// The phase and deadlines of the race commander election, times in seconds since 1970.
    /// Server table keys: "registrationStarted", "votingStarted", "registrationStartTime",
    /// "voteStartTime", "voteEndTime".
    /// </summary>
    public class ElectionInfo
    {
        public bool registrationStarted { get; private set; }
        public bool votingStarted { get; private set; }
        public int registrationStartTime { get; private set; }
        public int voteStartTime { get; private set; }
        public int voteEndTime { get; private set; }
        public MyElectionStatus myElectionStatus { get; } = new MyElectionStatus();

        public void ParseInfo(Hashtable info)
        {
            registrationStarted = info.GetValue<bool>("registrationStarted", false);
            votingStarted = info.GetValue<bool>("votingStarted", false);
            registrationStartTime = info.GetValue<int>("registrationStartTime", 0);
            voteStartTime = info.GetValue<int>("voteStartTime", 0);
            voteEndTime = info.GetValue<int>("voteEndTime", 0);
        }
    }
}
