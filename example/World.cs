using System.Collections.Generic;
using System.Linq;
using Common;
using ExitGames.Client.Photon;
using Nebula.Mmo.Games;

namespace Nebula.Example
{
    /// <summary>
    /// The game server's world objects beside the pilots' ships: after a pilot's ship the server
    /// spawns each object of the pilot's world with a SpawnItem reply nobody asked for, followed by
    /// the object's ItemProperties (components, position, size).
    /// </summary>
    public static partial class Servers
    {
        /// <summary>An object of a world as the game server keeps it.</summary>
        public class WorldObject
        {
            public string World, Id;
            public ItemType Type;
            public float[] Position;
            public float Size;
            public Hashtable[] Components;
        }

        /// <summary>The objects of every world; the example's (Start fills them) and those a test adds.</summary>
        public static readonly List<WorldObject> Objects = new List<WorldObject>();

        /// <summary>A component table: its id and fields.</summary>
        public static Hashtable Component(string id, params (string, object)[] fields)
        {
            var component = new Hashtable { { "id", id } };
            foreach (var (key, value) in fields) component[key] = value;
            return component;
        }

        /// <summary>
        /// Each world holds an asteroid near the spawn point, a hostile bot, a station and a
        /// teleport of the world's race, and another pilot's ship of that race.
        /// </summary>
        private static void AnswerObjects()
        {
            Objects.Clear();
            foreach (var world in Worlds)
            {
                string w = world.Key, race = world.Value.ToString();
                Objects.Add(new WorldObject { World = w, Id = "asteroid-" + w, Type = ItemType.asteroid, Position = new[] { 0f, 0f, 60f }, Size = 10f,
                    Components = new[] { Component("asteroid", ("data_id", "AST01")) } });
                Objects.Add(new WorldObject { World = w, Id = "bot-" + w, Type = ItemType.bot, Position = new[] { 0f, 0f, 500f }, Size = 20f,
                    Components = new[] { Component("BOT", ("sub_type", "NPC_MOB")), Component("bot_character", ("level", 2), ("fraction", "VK")),
                        Component("damagable", ("health", 400f), ("max_health", 400f)), Component("bot_ship", ("model", "bot")),
                        Component("SHIP_WEAPON", ("optimal_distance", 250f), ("difficulty", "normal")), Component("TARGET", ("in_combat", false)) } });
                Objects.Add(new WorldObject { World = w, Id = "station-" + w, Type = ItemType.station, Position = new[] { 0f, 0f, -400f }, Size = 150f,
                    Components = new[] { Component("RACE", ("race", race)) } });
                Objects.Add(new WorldObject { World = w, Id = "teleport-" + w, Type = ItemType.teleport, Position = new[] { 2000f, 0f, 0f }, Size = 50f,
                    Components = new[] { Component("RACE", ("race", race)) } });
                Objects.Add(new WorldObject { World = w, Id = "wing-" + w, Type = ItemType.player, Position = new[] { 100f, 0f, 100f }, Size = 5f,
                    Components = new[] { Component("bot_character", ("character_id", "wing-" + w), ("character_name", "Wing"), ("login", "wing"), ("level", 3), ("race", race)),
                        Component("RACE", ("race", race)), Component("damagable", ("health", 800f), ("max_health", 1000f)), Component("bot_ship", ("model", "wing")) } });
            }
        }

        /// <summary>Spawns every object of the world the request's pilot is in.</summary>
        private static void SpawnWorld(OperationRequest request)
        {
            string world = Worlds.First(w => w.Value == RaceOf(request)).Key;
            foreach (var o in Objects.Where(o => o.World == world).ToList()) Spawn(o);
        }

        /// <summary>The server tells its players of an object: the spawn reply, then its properties.</summary>
        public static void Spawn(WorldObject o)
        {
            Game.Reply(new OperationResponse { OperationCode = (byte)GameOperationCode.SpawnItem, Parameters = new ParameterDictionary {
                { (byte)ParameterCode.PersistentEntityId, o.Id }, { (byte)ParameterCode.ItemType, (byte)o.Type } } });
            Game.Push(new EventData { Code = (byte)GameServerEventCode.ItemProperties, Parameters = new ParameterDictionary {
                { (byte)ParameterCode.PersistentEntityId, o.Id }, { (byte)ParameterCode.ItemType, (byte)o.Type },
                { (byte)ParameterCode.Info, o.Components.Cast<object>().ToArray() }, { (byte)ParameterCode.Position, o.Position },
                { (byte)ParameterCode.Size, o.Size } } });
        }
    }
}
