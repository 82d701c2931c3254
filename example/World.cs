using System.Collections.Generic;
using System.Linq;
using Common;
using ExitGames.Client.Photon;
using Nebula.Mmo.Games;
using Nebula.Mmo.Games.Strategies.Events;

namespace Nebula.Example
{
    /// <summary>
    /// The game server's world objects beside the pilots' ships: after a pilot's ship the server
    /// spawns each object of the pilot's world with a SpawnItem reply nobody asked for, followed by
    /// the object's ItemProperties (components, position, size), and tells the pilot its skills.
    /// The ship's actions (target, skills, teleport) are answered from these objects.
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

        /// <summary>
        /// The answers to the actions of the pilot's ship (ExecAction) by action name, each given the
        /// request, the id (game ref) of the ship the server last spawned and the action's arguments;
        /// a null answer sends no reply. Other actions are answered by the pilot's holds.
        /// </summary>
        public static readonly Dictionary<string, System.Func<OperationRequest, string, object[], OperationResponse>> Actions =
            new Dictionary<string, System.Func<OperationRequest, string, object[], OperationResponse>>();

        /// <summary>The skills on a pilot's skill buttons: id, cooldown (s), the target it needs, and the damage of a weapon skill's shot; the example's (Start sets them) or those a test gives.</summary>
        public static (int id, float cooldown, bool enemy, float damage)[] Skills;

        /// <summary>Each pilot ship's target (object id and type) by ship id.</summary>
        private static readonly Dictionary<string, (string id, byte type)> targets = new Dictionary<string, (string id, byte type)>();

        /// <summary>The ship (game ref) the server last spawned and its world: the actions act for it.</summary>
        private static string spawnedShip, spawnedWorld;

        /// <summary>A component table: its id and fields.</summary>
        public static Hashtable Component(string id, params (string, object)[] fields)
        {
            var component = new Hashtable { { "id", id } };
            foreach (var (key, value) in fields) component[key] = value;
            return component;
        }

        /// <summary>
        /// Each world holds an asteroid near the spawn point, a hostile bot, a station and a
        /// teleport (its sub-zone 1) of the world's race, and another pilot's ship of that race;
        /// the objects other than ships name their model (the station one for each race).
        /// </summary>
        private static void AnswerObjects()
        {
            Objects.Clear();
            targets.Clear();
            Actions.Clear();
            Skills = new[] { (0x3EE, 2f, true, 100f), (0x3F5, 6f, false, 0f), (0x419, 8f, true, 0f) };
            Actions["RequestTarget"] = RequestTarget;
            Actions["RequestUseSkill"] = RequestUseSkill;
            Actions["RequestTeleportJump"] = RequestTeleportJump;
            Game.Answer((byte)GameOperationCode.ExecAction, request =>
            {
                var action = (string)request.Parameters[(byte)ParameterCode.Action];
                return Actions.TryGetValue(action, out var answer)
                    ? answer(request, spawnedShip, (object[])request.Parameters[(byte)ParameterCode.Parameters]) : Holds.Of(Pilot(request)).Exec(request);
            });
            foreach (var world in Worlds)
            {
                string w = world.Key, race = CommonUtils.RaceName(world.Value);
                Objects.Add(new WorldObject { World = w, Id = "asteroid-" + w, Type = ItemType.asteroid, Position = new[] { 0f, 0f, 60f }, Size = 10f,
                    Components = new[] { Component("asteroid", ("data_id", "AST01")), Component("damagable", ("health", 100f), ("max_health", 100f)),
                        Component("MODEL", ("model", "Prefabs/Models/Asteroid")) } });
                Objects.Add(new WorldObject { World = w, Id = "bot-" + w, Type = ItemType.bot, Position = new[] { 0f, 0f, 500f }, Size = 20f,
                    Components = new[] { Component("BOT", ("sub_type", "BOT")), Component("bot_character", ("level", 2), ("fraction", "VK"), ("race", "NONE")),
                        Component("damagable", ("health", 400f), ("max_health", 400f)), Component("bot_ship", ("model", "bot")),
                        Component("SHIP_WEAPON", ("optimal_distance", 250f), ("difficulty", "normal")), Component("TARGET", ("in_combat", false)) } });
                Objects.Add(new WorldObject { World = w, Id = "station-" + w, Type = ItemType.station, Position = new[] { 0f, 0f, -400f }, Size = 150f,
                    Components = new[] { Component("RACE", ("race", race)), Component("MODEL", ("model", "Prefabs/Models/Station"),
                        ("h", "Prefabs/Models/StationH"), ("b", "Prefabs/Models/StationB"), ("c", "Prefabs/Models/StationC")) } });
                Objects.Add(new WorldObject { World = w, Id = "teleport-" + w, Type = ItemType.teleport, Position = new[] { 5000f, 0f, 0f }, Size = 50f,
                    Components = new[] { Component("RACE", ("race", race)), Component("SUB_ZONE", ("subzone_id", 1)), Component("MODEL", ("model", "Prefabs/Models/Teleport")) } });
                Objects.Add(new WorldObject { World = w, Id = "wing-" + w, Type = ItemType.player, Position = new[] { 100f, 0f, 100f }, Size = 5f,
                    Components = new[] { Component("bot_character", ("character_id", "wing-" + w), ("character_name", "Wing"), ("login", "wing"), ("level", 3), ("race", race)),
                        Component("RACE", ("race", race)), Component("damagable", ("health", 800f), ("max_health", 1000f)), Component("bot_ship", ("model", "wing")) } });
            }
        }

        /// <summary>
        /// A planet (its slots for mining stations, see Holds) and a PvP store station in each
        /// world; the example's start adds them, a test where it needs them.
        /// </summary>
        public static void AddPlanetsAndStores()
        {
            foreach (var world in Worlds)
            {
                string w = world.Key, race = CommonUtils.RaceName(world.Value);
                Objects.Add(new WorldObject { World = w, Id = "planet-" + w, Type = ItemType.bot, Position = new[] { 0f, 0f, 2000f }, Size = 300f,
                    Components = new[] { Component("BOT", ("sub_type", "Planet")), Component("Planet", ("planet_type", "RocketPlanet"), ("nebula_element", "NE01"), ("max_slots", 3)),
                        Component("MODEL", ("model", "Prefabs/Models/Planet")) } });
                Objects.Add(new WorldObject { World = w, Id = "pvpstore-" + w, Type = ItemType.bot, Position = new[] { -500f, 0f, -400f }, Size = 60f,
                    Components = new[] { Component("BOT", ("sub_type", "PvpStoreStation")), Component("RACE", ("race", race)), Component("MODEL", ("model", "Prefabs/Models/PvpStore")) } });
            }
        }

        /// <summary>Spawns every object of the world the request's pilot is in and tells the pilot its skills.</summary>
        private static void SpawnWorld(OperationRequest request)
        {
            string world = spawnedWorld = WorldOf(request);
            spawnedShip = (string)request.Parameters[(byte)ParameterCode.GameRef];
            foreach (var o in Objects.Where(o => o.World == world).ToList()) Spawn(o);
            var skills = new Hashtable();
            for (int i = 0; i < Skills.Length; i++) skills[i] = new Hashtable { { "id", Skills[i].id }, { "cooldown", Skills[i].cooldown } };
            Game.Push(new EventData { Code = (byte)GameServerEventCode.PlayerSkills, Parameters = new ParameterDictionary { { (byte)ParameterCode.Data, skills } } });
        }

        private static WorldObject Find(string id, byte type)
        {
            return Objects.FirstOrDefault(o => o.Id == id && (byte)o.Type == type);
        }

        /// <summary>An event of the game server about an object: its sub code (generic events) or own code, and its data.</summary>
        public static EventData ObjectEvent(GameServerEventCode code, string id, byte type, object data, CustomEventCode? subCode = null)
        {
            var ev = new EventData { Code = (byte)code, Parameters = new ParameterDictionary {
                { (byte)ParameterCode.PersistentEntityId, id }, { (byte)ParameterCode.ItemType, type }, { (byte)ParameterCode.Data, data } } };
            if (subCode != null) ev.Parameters[(byte)ParameterCode.SubCode] = (byte)subCode.Value;
            return ev;
        }

        /// <summary>The ship aims at the object (id, type, whether it aims at all), if it exists; the server tells the ship its target.</summary>
        private static OperationResponse RequestTarget(OperationRequest request, string ship, object[] args)
        {
            bool has = (bool)args[2] && Find((string)args[0], (byte)args[1]) != null;
            if (has) targets[ship] = ((string)args[0], (byte)args[1]); else targets.Remove(ship);
            Game.Push(ObjectEvent(GameServerEventCode.Generic, ship, (byte)ItemType.player, new Hashtable {
                { (byte)ParameterCode.HasTarget, has }, { (byte)ParameterCode.PersistentEntityId, has ? (string)args[0] : string.Empty },
                { (byte)ParameterCode.ItemType, has ? (byte)args[1] : (byte)0 } }, CustomEventCode.TargetUpdate));
            return null;
        }

        /// <summary>
        /// The skill of the button is used; one that needs a target fails without one. A weapon
        /// skill's shot hits the target, which loses the damage (and is killed at no health, its killer gaining
        /// experience) and,
        /// when it has no race, takes the ship as its target and fires back.
        /// </summary>
        private static OperationResponse RequestUseSkill(OperationRequest request, string ship, object[] args)
        {
            int index = (int)args[0];
            if (index < 0 || index >= Skills.Length) return null;
            var skill = Skills[index];
            bool aimed = targets.TryGetValue(ship, out var target) && Find(target.id, target.type) != null;
            bool success = aimed || !skill.enemy;
            Game.Push(ObjectEvent(GameServerEventCode.SkillUse, ship, (byte)ItemType.player, new Hashtable {
                { "data", new Hashtable { { "id", skill.id }, { "inputs", new Hashtable() } } }, { "target_id", aimed ? target.id : string.Empty },
                { "target_type", aimed ? target.type : (byte)0 }, { "is_success", success }, { "use_info", new Hashtable() } }));
            if (success && skill.damage > 0f) Shoot(ship, (byte)ItemType.player, skill.id, Find(target.id, target.type), skill.damage);
            return null;
        }

        private static void Shoot(string source, byte sourceType, int skill, WorldObject target, float damage)
        {
            Game.Push(ObjectEvent(GameServerEventCode.FireShot, source, sourceType, new Hashtable { { "skill_id", skill }, { "target_id", target.Id },
                { "target_type", (byte)target.Type }, { "damage", damage }, { "is_hitted", true }, { "is_critical", false }, { "is_hit_allowed", true } }));
            var damagable = target.Components.FirstOrDefault(c => (string)c["id"] == "damagable");
            if (damagable == null) return;
            float health = System.Math.Max(0f, (float)damagable["health"] - damage);
            damagable["health"] = health;
            Game.Push(new EventData { Code = (byte)GameServerEventCode.ItemProperties, Parameters = new ParameterDictionary {
                { (byte)ParameterCode.PersistentEntityId, target.Id }, { (byte)ParameterCode.ItemType, (byte)target.Type }, { (byte)ParameterCode.Info, new object[] { damagable } } } });
            if (health <= 0f)
            {
                Objects.Remove(target);
                Game.Push(ObjectEvent(GameServerEventCode.Generic, target.Id, (byte)target.Type, null, CustomEventCode.WasKilled));
                if (sourceType == (byte)ItemType.player) Reward((float)damagable["max_health"]);
            }
            else if (sourceType == (byte)ItemType.player && !target.Components.Any(c => (string)c["id"] == "RACE"))
            {
                Game.Push(new EventData { Code = (byte)GameServerEventCode.ItemProperties, Parameters = new ParameterDictionary {
                    { (byte)ParameterCode.PersistentEntityId, target.Id }, { (byte)ParameterCode.ItemType, (byte)target.Type },
                    { (byte)ParameterCode.Data, new Hashtable { { (byte)PS.ItemHasTarget, true }, { (byte)PS.ItemTargetId, source }, { (byte)PS.ItemTargetType, sourceType } } } } });
                Game.Push(ObjectEvent(GameServerEventCode.FireShot, target.Id, (byte)target.Type, new Hashtable { { "skill_id", -1 }, { "target_id", source },
                    { "target_type", sourceType }, { "damage", damage / 10f }, { "is_hitted", true }, { "is_critical", false }, { "is_hit_allowed", true } }));
            }
        }

        /// <summary>The pilot who killed an object gains its max health as experience: the game server tells the gain, the select-character server the account's characters with the pilot's new experience.</summary>
        private static void Reward(float exp)
        {
            GamePilot["exp"] = (int)GamePilot["exp"] + (int)exp;
            Game.Push(Generic(CustomEventCode.ReceiveExp, new Hashtable { { (byte)ParameterCode.ExpCount, (int)exp } }));
            Hashtable characters = CharactersOf((string)GamePilot["gameRef"]);
            characters["selectedCharacterId"] = GamePilot["characterId"];
            SelectCharacter.Push(new EventData { Code = (byte)GameEventCodes.UpdateCharacter, Parameters = new ParameterDictionary { { 1, characters } } });
        }

        /// <summary>The ship teleports to a mining station of the pilot's world, where it stands; without one the jump fails with OBJECT_NOT_FOUND.</summary>
        private static OperationResponse RequestTeleportJump(OperationRequest request, string ship, object[] args)
        {
            var station = Objects.FirstOrDefault(o => o.World == spawnedWorld && o.Components.Any(c => (string)c["id"] == "MiningStation"));
            if (station != null) Place(station.Position);
            Game.Push(ObjectEvent(GameServerEventCode.Generic, ship, (byte)ItemType.player, new Hashtable {
                { (byte)ParameterCode.ReturnCode, (int)(station != null ? RPCErrorCode.Ok : RPCErrorCode.OBJECT_NOT_FOUND) },
                { (byte)ParameterCode.PersistentEntityId, station != null ? station.Id : string.Empty } }, CustomEventCode.TeleportationJump));
            return null;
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
