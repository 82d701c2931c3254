/*
 * Reads a planet's mined element and its slot tables from a server table into a dictionary keyed
 * by slot number, then answers count and ownership questions over those slots. Entries of "slots"
 * that are not tables are skipped, and two entries with the same slot number leave only the later
 * one.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client.Planets
{
    /// <summary>
    /// A planet's mining slots. Keys: "nebula_element_id" (the element mined there), "slots" (a
    /// table of PlanetSlot tables).
    /// </summary>
    public class PlanetObjectInfo
    {
        public PlanetObjectInfo(Hashtable info)
        {
            nebulaElementID = info.GetValue<string>("nebula_element_id", string.Empty);
            slots = new Dictionary<int, PlanetSlot>();
            // With no "slots" table the dictionary stays empty, so count and countNonFreeSlots are
            // 0 and HasStationOfPlayer is false.
            var slotTable = info.GetValue<Hashtable>("slots", null);
            if (slotTable != null)
            {
                foreach (DictionaryEntry entry in slotTable)
                {
                    var slotInfo = entry.Value as Hashtable;
                    if (slotInfo != null)
                    {
                        var slot = new PlanetSlot(slotInfo);
                        // Keyed by the slot's own number, not by the outer table key.
                        slots[slot.slotNumber] = slot;
                    }
                }
            }
        }

        public string nebulaElementID { get; private set; }

        /// <summary>The slots by slot number.</summary>
        public Dictionary<int, PlanetSlot> slots { get; private set; }

        public int count
        {
            get { return slots.Count; }
        }

        public int countNonFreeSlots
        {
            get { return slots.Values.Count(s => !s.free); }
        }

        public bool HasStationOfPlayer(string playerId)
        {
            // A free slot never counts, whatever owner it carries.
            return slots.Values.Any(s => !s.free && s.miningStationOwnedPlayerID == playerId);
        }
    }
}
