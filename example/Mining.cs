using System.Collections.Generic;
using System.Linq;
using Common;
using ExitGames.Client.Photon;
using Nebula.Mmo.Games;
using Nebula.Mmo.Games.Strategies.Events;

namespace Nebula.Example
{
    /// <summary>
    /// The game server's planets and mining stations: a planet's slots (its "max_slots", each free
    /// or holding a station), a station built on a free slot from a mining-station item of the
    /// pilot's race in the cargo (one a pilot on each planet), and the planet's element that a
    /// station collects, one every ten seconds up to a hundred, into its owner's cargo. The
    /// answers go out as the game server's planet and station events.
    /// </summary>
    public partial class Holds
    {
        private const int StationCapacity = 100;
        private static readonly List<Mine> Stations = new List<Mine>();

        /// <summary>A station: its object, the planet slot it stands on and when it last was empty.</summary>
        private class Mine
        {
            public Servers.WorldObject o;
            public string planet;
            public int slot;
            public System.DateTime since;
        }

        private static void AnswerMining()
        {
            Stations.Clear();
            Servers.Actions["GetPlanetInfo"] = (request, ship, args) => Push(GetPlanet((string)args[0]), CustomEventCode.PlanetInfoReceived, PlanetInfo);
            Servers.Actions["GetMiningStationInfo"] = (request, ship, args) => Push(Station((string)args[0])?.o, CustomEventCode.MinigStationInfoReceived, o => StationInfo(Station(o.Id)));
            Servers.Actions["CreateMiningStation"] = (request, ship, args) => Of(Servers.Pilot(request)).Build(ship, (string)args[0], (string)args[1], (int)args[2]);
            Servers.Actions["CollectElementsFromMiningStation"] = (request, ship, args) => Of(Servers.Pilot(request)).Collect(ship, (string)args[0]);
        }

        private static Servers.WorldObject GetPlanet(string id)
        {
            return Servers.Objects.FirstOrDefault(o => o.Id == id && o.Components.Any(c => (string)c["id"] == "Planet"));
        }

        private static Mine Station(string id)
        {
            return Stations.FirstOrDefault(s => s.o.Id == id);
        }

        private static Hashtable Field(Servers.WorldObject o, string component)
        {
            return o.Components.First(c => (string)c["id"] == component);
        }

        private static OperationResponse Push(Servers.WorldObject o, CustomEventCode code, System.Func<Servers.WorldObject, Hashtable> info)
        {
            if (o != null)
            {
                lock (All) Servers.Game.Push(Servers.ObjectEvent(GameServerEventCode.Generic, o.Id, (byte)o.Type, info(o), code));
            }
            return null;
        }

        private static Hashtable PlanetInfo(Servers.WorldObject planet)
        {
            Hashtable fields = Field(planet, "Planet");
            var slots = new Hashtable();
            for (int slot = 0; slot < (int)fields["max_slots"]; slot++)
            {
                var station = Stations.FirstOrDefault(s => s.planet == planet.Id && s.slot == slot)?.o;
                slots[slot] = station == null ? new Hashtable { { "slot_number", slot }, { "free", true } } : new Hashtable { { "slot_number", slot }, { "free", false },
                    { "station_id", station.Id }, { "station_type", (byte)station.Type }, { "station_race", (int)(byte)Field(station, "RACE")["race"] },
                    { "owner_id", Field(station, "MiningStation")["owned_player_id"] } };
            }
            return new Hashtable { { "nebula_element_id", fields["nebula_element"] }, { "slots", slots } };
        }

        /// <summary>What the station holds: one element every ten seconds since it was built or emptied, up to its capacity.</summary>
        private static int Collected(Mine station)
        {
            return System.Math.Min(StationCapacity, (int)((System.DateTime.UtcNow - station.since).TotalSeconds / 10));
        }

        private static Hashtable StationInfo(Mine station)
        {
            int count = Collected(station);
            return new Hashtable { { "item_id", station.o.Id }, { "nebula_element_id", Field(GetPlanet(station.planet), "Planet")["nebula_element"] },
                { "current_count", count }, { "max_count", StationCapacity }, { "warn_percent", (float)count / StationCapacity } };
        }

        /// <summary>A free slot of the planet takes the pilot's station item of its race; the new station spawns by the planet.</summary>
        private OperationResponse Build(string ship, string planetId, string itemId, int slot)
        {
            lock (All)
            {
                Servers.WorldObject planet = GetPlanet(planetId);
                Hashtable item = Find(cargo, itemId);
                if (planet == null || item == null || (byte)item["type"] != (byte)InventoryObjectType.MiningStation || (int)item["race"] != race
                    || slot < 0 || slot >= (int)Field(planet, "Planet")["max_slots"] || PlanetInfo(planet)["slots"] is Hashtable slots
                    && (((Hashtable)slots[slot])["free"] is false || slots.Values.Cast<Hashtable>().Any(s => (string)s["owner_id"] == ship)))
                {
                    return null;
                }
                Take(cargo, itemId, 1);
                PushCargo();
                var station = new Servers.WorldObject { World = planet.World, Id = "mining-" + planetId + "-" + slot, Type = ItemType.bot, Size = 20f,
                    Position = new[] { planet.Position[0] + 400f * (slot + 1), planet.Position[1], planet.Position[2] - 400f },
                    Components = new[] { Servers.Component("BOT", ("sub_type", "MiningStation")), Servers.Component("RACE", ("race", race)),
                        Servers.Component("MiningStation", ("owned_player_id", ship)), Servers.Component("damagable", ("health", 1000f), ("max_health", 1000f)),
                        Servers.Component("MODEL", ("model", "Prefabs/Models/MiningStation")) } };
                Stations.Add(new Mine { o = station, planet = planetId, slot = slot, since = System.DateTime.UtcNow });
                Servers.Objects.Add(station);
                Servers.Spawn(station);
            }
            return null;
        }

        /// <summary>The owner empties its station into the cargo; the station's new content follows.</summary>
        private OperationResponse Collect(string ship, string stationId)
        {
            lock (All)
            {
                Mine station = Station(stationId);
                if (station == null || (string)Field(station.o, "MiningStation")["owned_player_id"] != ship) return null;
                int count = Collected(station);
                if (count > 0) Put(cargo, Obj(InventoryObjectType.NebulaElement, (string)StationInfo(station)["nebula_element_id"]), count);
                station.since = System.DateTime.UtcNow;
                PushCargo();
            }
            return Push(Station(stationId).o, CustomEventCode.MinigStationInfoReceived, o => StationInfo(Station(o.Id)));
        }
    }
}
