using System.Collections.Generic;
using System.Linq;
using Common;
using ExitGames.Client.Photon;
using Nebula.Mmo.Games.Strategies.Operations.SelectCharacter;

namespace Nebula.Example
{
    /// <summary>
    /// The select-character server's races: their points (the PvP points of their pilots) and
    /// commands, and the commander election, which runs by the week from the time registration
    /// last opened: registration from its first day, voting from its fourth, closed on its seventh.
    /// A pilot of the race registers while registration is open and votes once, for a candidate of
    /// its race, while voting is open. The first request that finds voting closed counts the
    /// votes: each race's candidate with the most becomes its commander (the race's pilots hear
    /// of it, everyone gets the new commands) and the next election starts without candidates.
    /// </summary>
    public static partial class Servers
    {
        private const int Week = 7 * 86400;
        private static readonly Dictionary<string, Hashtable> candidates = new Dictionary<string, Hashtable>();
        private static readonly HashSet<string> voters = new HashSet<string>();
        private static readonly Hashtable commands = new Hashtable();

        /// <summary>When the election's registration opened (seconds since 1970): the start of this week, or what a test sets.</summary>
        public static int ElectionOpened;

        private static void Races()
        {
            const byte Result = 136, Status = 148;
            candidates.Clear();
            voters.Clear();
            commands.Clear();
            ElectionOpened = CommonUtils.SecondsFrom1970() - CommonUtils.SecondsFrom1970() % Week;
            SelectCharacter.Answer((byte)SelectCharacterOperationCode.GetRaceCommands, request => { lock (candidates) return Reply(request, Result, Count()); });
            SelectCharacter.Answer((byte)SelectCharacterOperationCode.GetRaceStats, request => Reply(request, Result, new Hashtable {
                { (int)Race.Humans, Holds.RacePoints(Race.Humans) }, { (int)Race.Borguzands, Holds.RacePoints(Race.Borguzands) }, { (int)Race.Criptizoids, Holds.RacePoints(Race.Criptizoids) } }));
            SelectCharacter.Answer((byte)SelectCharacterOperationCode.GetElectionInfo, request => { lock (candidates) Count(); return Reply(request, Result, Election()); });
            SelectCharacter.Answer((byte)SelectCharacterOperationCode.GetCandidates, request =>
            {
                var race = Pilot(request)["race"];
                var table = new Hashtable();
                lock (candidates) foreach (var c in candidates.Where(c => (int)c.Value["race"] == (byte)race)) table[c.Key] = new Hashtable { { "login", c.Value["login"] }, { "guildName", c.Value["guildName"] }, { "race", c.Value["race"] }, { "voices", c.Value["voices"] } };
                return Reply(request, Result, table);
            });
            SelectCharacter.Answer((byte)SelectCharacterOperationCode.CheckCandidate, request => { lock (candidates) return Reply(request, Status, candidates.ContainsKey(PilotId(request))); });
            SelectCharacter.Answer((byte)SelectCharacterOperationCode.CheckVoted, request => { lock (candidates) return Reply(request, Status, voters.Contains(PilotId(request))); });
            SelectCharacter.Answer((byte)SelectCharacterOperationCode.AddCandidate, request =>
            {
                Hashtable pilot = Pilot(request);
                lock (candidates)
                {
                    if (!(bool)Election()["registrationStarted"] || candidates.ContainsKey(PilotId(request))) return Reply(request, Status, false);
                    candidates[PilotId(request)] = new Hashtable { { "login", Social.LoginOf(pilot) }, { "guildName", string.Empty }, { "race", (int)(byte)pilot["race"] }, { "voices", 0 } };
                    return Reply(request, Status, true);
                }
            });
            SelectCharacter.Answer((byte)SelectCharacterOperationCode.Vote, request =>
            {
                lock (candidates)
                {
                    candidates.TryGetValue((string)request.Parameters[(byte)ParameterCode.TargetId], out var candidate);
                    bool allowed = (bool)Election()["votingStarted"] && !voters.Contains(PilotId(request)) && candidate != null && (int)candidate["race"] == (byte)Pilot(request)["race"];
                    if (allowed)
                    {
                        voters.Add(PilotId(request));
                        candidate["voices"] = (int)candidate["voices"] + 1;
                    }
                    return Reply(request, Status, allowed);
                }
            });
        }

        private static string PilotId(OperationRequest request)
        {
            return (string)request.Parameters[(byte)ParameterCode.CharacterId];
        }

        /// <summary>The races' commands (as GetRaceCommands sends them), after counting the votes once voting has closed.</summary>
        private static Hashtable Count()
        {
            Hashtable election = Election();
            if ((bool)election["registrationStarted"] || (bool)election["votingStarted"] || candidates.Count == 0) return commands;
            foreach (var race in candidates.Where(c => (int)c.Value["voices"] > 0).GroupBy(c => (int)c.Value["race"]))
            {
                var winner = race.OrderByDescending(c => (int)c.Value["voices"]).First();
                Hashtable pilot = Characters.First(c => (string)c["characterId"] == winner.Key);
                commands[race.Key] = new Hashtable { { "commander", new Hashtable { { "has", true }, { "characterID", winner.Key }, { "characterName", pilot["name"] },
                    { "login", winner.Value["login"] }, { "exp", pilot["exp"] }, { "workshop", (int)(byte)pilot["workshop"] } } } };
                var pilots = Characters.Where(c => (byte)c["race"] == race.Key).Select(c => SelectCharacter.ConnectionOf((byte)ParameterCode.CharacterId, c["characterId"])).ToList();
                SelectCharacter.Push(Holds.Generic(SelectCharacterGenericEventSubCode.NewRaceCommanderElected, new Hashtable { { (byte)ParameterKey.RaceCommader, winner.Value["login"] } }), pilots);
            }
            candidates.Clear();
            voters.Clear();
            SelectCharacter.Push(Holds.Generic(SelectCharacterGenericEventSubCode.CommandsUpdated, commands));
            return commands;
        }

        /// <summary>This week's election: its phase and deadlines (seconds since 1970).</summary>
        private static Hashtable Election()
        {
            int now = CommonUtils.SecondsFrom1970(), start = now - (now - ElectionOpened) % Week, day = (now - start) / 86400;
            return new Hashtable { { "registrationStarted", day < 3 }, { "votingStarted", day >= 3 && day < 6 }, { "registrationStartTime", day < 3 ? start : start + Week },
                { "voteStartTime", start + 3 * 86400 }, { "voteEndTime", start + 6 * 86400 } };
        }
    }
}
