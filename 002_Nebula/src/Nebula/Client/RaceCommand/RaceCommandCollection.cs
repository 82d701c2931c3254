using System;
using System.Collections;
using System.Collections.Generic;
using Common;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client.RaceCommand
{
    /// <summary>
    /// The commands of all races: race (as int) -> RaceCommand table.
    /// </summary>
    public class RaceCommandCollection
    {
        private readonly Dictionary<Race, RaceCommand> mCommands = new Dictionary<Race, RaceCommand>();

        public void ParseInfo(Hashtable info)
        {
            mCommands.Clear();
            foreach (DictionaryEntry entry in info)
            {
                var commandInfo = entry.Value as Hashtable;
                if (commandInfo != null)
                {
                    mCommands[(Race)Convert.ToInt32(entry.Key)] = new RaceCommand(commandInfo);
                }
            }
        }

        public bool HasCommand(Race race)
        {
            return mCommands.ContainsKey(race);
        }

        /// <summary>The race's command, or null when the server sent none for it.</summary>
        public RaceCommand GetCommand(Race race)
        {
            RaceCommand command;
            return mCommands.TryGetValue(race, out command) ? command : null;
        }
    }
}
