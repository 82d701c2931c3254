/*
 * Holds per-world event records with their texts, voice entries and owner, grouped under a world
 * id with lookup by event id.
 */
using System.Collections.Generic;

namespace Nebula.Resources
{

    public class WorldEventData
    {
        public string worldId;
        public string id;

        public string name;
        public string text_start;
        public string text_end;        
        public string text_hint;

        public string voice_start;
        public string voice_end;
        public string owner;

    }

    public class WorldEvents
    {
        public string worldId;
        public List<WorldEventData> events;

        public WorldEventData GetEvent(string id)
        {
            // Linear scan that returns the first event with a matching id, or null if there is
            // none; events must be non-null.
            foreach(WorldEventData d in events)
            {
                if (d.id == id)
                {
                    return d;
                }
            }

            return null;
        }
    }
}
