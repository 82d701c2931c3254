/*
 * Turns a race's command table into three posts, each built once in the constructor and never
 * replaced. A missing post table still yields a RaceCommandMember whose has is false, so the has
 * properties and the getters never meet null. IsCommanderOrAdmiral applies one matching rule to
 * the three posts in turn.
 */
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client.RaceCommand
{
    /// <summary>
    /// The command of one race: its commander and two admirals. Server table keys: "commander",
    /// "firstAdmiral", "secondAdmiral" (RaceCommandMember tables).
    /// </summary>
    public class RaceCommand
    {
        private readonly RaceCommandMember mCommander;
        private readonly RaceCommandMember mFirstAdmiral;
        private readonly RaceCommandMember mSecondAdmiral;

        public RaceCommand(Hashtable info)
        {
            mCommander = new RaceCommandMember(info.GetValue<Hashtable>("commander", null));
            mFirstAdmiral = new RaceCommandMember(info.GetValue<Hashtable>("firstAdmiral", null));
            mSecondAdmiral = new RaceCommandMember(info.GetValue<Hashtable>("secondAdmiral", null));
        }

        public bool hasCommander { get { return mCommander.has; } }
        public bool hasFirstAdmiral { get { return mFirstAdmiral.has; } }
        public bool hasSecondAdmiral { get { return mSecondAdmiral.has; } }

        public RaceCommandMember GetCommander() { return mCommander; }
        public RaceCommandMember GetFirstAdmiral() { return mFirstAdmiral; }
        public RaceCommandMember GetSecondAdmiral() { return mSecondAdmiral; }

        /// <summary>True when the character holds one of the three posts.</summary>
        public bool IsCommanderOrAdmiral(string characterID)
        {
            // Stops at the first post that matches; for a character who is first admiral, it
            // returns true after two checks without reading the second admiral.
            return IsHolder(mCommander, characterID) || IsHolder(mFirstAdmiral, characterID) || IsHolder(mSecondAdmiral, characterID);
        }

        private static bool IsHolder(RaceCommandMember member, string characterID)
        {
            // An empty post never matches, and neither does a null or empty characterID, so the
            // empty id of a vacant post cannot match an empty argument.
            return member.has && !string.IsNullOrEmpty(characterID) && member.characterID == characterID;
        }
    }
}
