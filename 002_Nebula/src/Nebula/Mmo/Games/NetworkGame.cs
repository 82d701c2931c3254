using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Common;
using Nebula.Client;
using Nebula.Client.Combat;
using Nebula.Mmo.Games.Strategies;
using Nebula.Mmo.Items;
using Nebula.Mmo.Objects;
using Nebula.Unity;
using UnityEngine;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Mmo.Games
{
    /// <summary>
    /// The game server connection of the world: the objects the server told about (by item type
    /// and id), the player's own ship (Avatar), and the requests of the world. Actions of the
    /// player's ship go as ExecAction with the action's name and arguments.
    /// </summary>
    public class NetworkGame : BaseGame
    {
        private readonly Dictionary<byte, Dictionary<string, Item>> mItems = new Dictionary<byte, Dictionary<string, Item>>();

        public NetworkGame(MmoEngine engine)
            : base(engine,
                  new NebulaGameConnectedStrategy(),
                  new NebulaGameWorldEnteredStrategy(),
                  new NebulaGameWorkshopEnteredStrategy(),
                  new NebulaGameChangingWorldStrategy(),
                  new NebulaGameDisconnectedStrategy())
        {
            distanceResolver = new ItemActionDistanceResolver();
        }

        static NetworkGame()
        {
            Events.UnderConstructChanged += OnUnderConstructChanged;
            Events.ModelChanged += OnModelChanged;
            Events.SettingChanged += OnSettingChanged;
        }

        public static NetworkGame Instance()
        {
            return MmoEngine.Get != null ? MmoEngine.Get.NebulaGame : null;
        }

        public override GameType GameType
        {
            get { return GameType.Game; }
        }

        public override GameState ConnectedState
        {
            get { return GameState.NebulaGameConnected; }
        }

        public override GameState DisconnectedState
        {
            get { return GameState.NebulaGameDisconnected; }
        }

        /// <summary>The player's ship, or null before the server spawned it.</summary>
        public MyItem Avatar { get; private set; }

        /// <summary>Id of the player's ship: the game reference of the logged user.</summary>
        public string AvatarId
        {
            get { return Engine.LoginGame != null ? Engine.LoginGame.GameRefId : string.Empty; }
        }

        public ItemActionDistanceResolver distanceResolver { get; private set; }

        /// <summary>Id of the game server the player is on, as it reported it.</summary>
        public string serverId { get; private set; }

        /// <summary>The zone (world) the camera is attached to, empty outside the world.</summary>
        public string zoneId { get; private set; }

        /// <summary>The player's ship; in the workshop, the ship kept from the world.</summary>
        public static MyItem player
        {
            get
            {
                var game = Instance();
                if (game == null) return null;
                return game.Avatar ?? (game.CurrentStrategy == GameState.NebulaGameWorkshopEntered ? GameData.instance.savedPlayer : null);
            }
        }

        /// <summary>Race of the player's ship; without a ship (menus, workshop) the selected character's, NONE without one.</summary>
        public static Race playerRace
        {
            get
            {
                if (player != null)
                {
                    return player.Race;
                }
                var pilot = GameData.instance.playerInfo;
                return pilot != null ? pilot.Race : Race.NONE;
            }
        }

        /// <summary>Workshop of the player's pilot: the ship's character, else the selected character's.</summary>
        public static Workshop playerWorkshop
        {
            get
            {
                if (player != null && player.character != null)
                {
                    return player.character.workshop;
                }
                var pilot = GameData.instance.playerInfo;
                return pilot != null ? pilot.HomeWorkshop : default(Workshop);
            }
        }

        public int itemCount
        {
            get { return mItems.Values.Sum(items => items.Count); }
        }

        public static bool IsPlayer(string id)
        {
            return Instance() != null && !string.IsNullOrEmpty(id) && id == Instance().AvatarId;
        }

        /// <summary>Whether the object is within the player's weapon distance plus its size.</summary>
        public static bool InWeaponRange(Item item)
        {
            var avatar = player;
            if (avatar == null || item == null || !avatar.View || !item.View)
            {
                return false;
            }
            float distance = Vector3.Distance(avatar.View.transform.position, item.View.transform.position);
            return distance <= GameData.instance.ship.Weapon.optimalDistance + item.size;
        }

        #region Items

        public bool TryGetItem(byte type, string id, out Item item)
        {
            item = null;
            Dictionary<string, Item> items;
            return id != null && mItems.TryGetValue(type, out items) && items.TryGetValue(id, out item);
        }

        public bool HasItem(byte type, string id)
        {
            Item item;
            return TryGetItem(type, id, out item);
        }

        public List<Item> FindItems(Func<Item, bool> predicate)
        {
            return mItems.Values.SelectMany(items => items.Values).Where(predicate).ToList();
        }

        /// <summary>The objects that have the component, by id.</summary>
        public Dictionary<string, Item> FindItems(ComponentID component)
        {
            var result = new Dictionary<string, Item>();
            foreach (var item in mItems.Values.SelectMany(items => items.Values))
            {
                if (item.HasComponent(component))
                {
                    result[item.Id] = item;
                }
            }
            return result;
        }

        public void AddItem(Item item)
        {
            Dictionary<string, Item> items;
            if (!mItems.TryGetValue(item.Type, out items))
            {
                items = new Dictionary<string, Item>();
                mItems.Add(item.Type, items);
            }
            items[item.Id] = item;
            if (item is MyItem)
            {
                Avatar = (MyItem)item;
            }
        }

        /// <summary>Forgets the object and destroys its view.</summary>
        public void RemoveItem(byte type, string id)
        {
            Item item;
            if (TryGetItem(type, id, out item))
            {
                mItems[type].Remove(id);
                if (item == Avatar)
                {
                    SaveAvatar();
                }
                item.DestroyView();
            }
        }

        /// <summary>Forgets every object, e.g. when the camera leaves the zone.</summary>
        public void ClearItems()
        {
            if (Avatar != null)
            {
                SaveAvatar();
            }
            foreach (var item in mItems.Values.SelectMany(items => items.Values).ToList())
            {
                item.DestroyView();
            }
            mItems.Clear();
        }

        /// <summary>Keeps the player's ship and its position for the views while it is out of the world.</summary>
        private void SaveAvatar()
        {
            GameData.instance.savedPlayer = Avatar;
            if (Avatar.View)
            {
                Engine.savedPositin = Avatar.View.transform.position;
            }
            Avatar = null;
        }

        /// <summary>
        /// The server spawned an object: it is kept with a view of its own (the player's ship with a
        /// MyPlayerSpaceObject and its heading line, a chest with its Chest, any other with a BaseSpaceObject) until the
        /// server removes it; a chest asks for its content. Its components, properties, position and
        /// size follow in its ItemProperties event.
        /// </summary>
        public void OnItemSpawned(byte type, string id)
        {
            if (HasItem(type, id))
            {
                return;
            }
            Item item;
            if (type == (byte)ItemType.player && id == AvatarId)
            {
                item = new MyItem(id, type, this, id, null, 0f, 0);
            }
            else if (type == (byte)ItemType.player)
            {
                item = new ForeignPlayerItem(id, type, this, id, null, 0f, 0);
            }
            else if (type == (byte)ItemType.bot)
            {
                item = new NpcItem(id, type, this, id, null, 0f, 0);
            }
            else if (type == (byte)ItemType.item || type == (byte)ItemType.wreck)
            {
                item = new ChestItem(id, type, this, id, null, 0f, 0);
            }
            else if (type == (byte)ItemType.asteroid)
            {
                item = new AsteroidItem(id, type, this, id, null, 0f, 0);
            }
            else
            {
                item = new Item(id, type, this, id, null, 0f, 0);
            }
            AddItem(item);
            var view = new GameObject(string.Format("{0}_{1}", (ItemType)type, id));
            if (item is MyItem)
            {
                view.AddComponent<MyPlayerSpaceObject>();
                new GameObject("Heading", typeof(LineRenderer), typeof(PlayerRotator)).transform.SetParent(view.transform, false);
                // The ship's effect source, which the audio controller looks up by its PlayerAudio.
                new GameObject("PlayerAudio", typeof(AudioSource), typeof(PlayerAudio)).transform.SetParent(view.transform, false);
            }
            else if (!(item is ChestItem))
            {
                view.AddComponent<BaseSpaceObject>();
            }
            item.Create(view);
            if (item is ChestItem)
            {
                RequestContainer(id, type);
            }
        }

        /// <summary>Called every frame by the engine for the objects' own updates.</summary>
        public void UpdateItems()
        {
            foreach (var item in mItems.Values.SelectMany(items => items.Values).ToList())
            {
                item.AdditionalUpdate();
            }
        }

        #endregion

        #region Server events

        /// <summary>
        /// The connection is open: the client asks for what the world needs (server id, worlds,
        /// its camera in the pilot's zone, view distance, ship model, weapon, station hold, vendor
        /// prices, and of the select-character server the store with its credits).
        /// </summary>
        protected override void OnStateChanged(GameState oldState, GameState newState)
        {
            if (newState != GameState.NebulaGameConnected)
            {
                return;
            }
            SendOperation((byte)GameOperationCode.RequestServerId, new Dictionary<byte, object>());
            GetWorlds();
            SendOperation((byte)GameOperationCode.AttachInterestArea, Pilot());
            SendOperation((byte)GameOperationCode.SetViewDistance, new Dictionary<byte, object> { { (byte)ParameterCode.ViewDistance, Engine.userSettings.networkDistance } });
            SendOperation((byte)GameOperationCode.RequestShipModel, Pilot());
            SendOperation((byte)GameOperationCode.GetWeapon, Pilot());
            ExecAction("GetStation");
            ExecAction("GetItemPrices");
            Engine.SelectCharacterGame.GetPlayerStore();
        }

        /// <summary>The account and the selected character, which the game server acts for.</summary>
        private Dictionary<byte, object> Pilot()
        {
            return new Dictionary<byte, object> {
                { (byte)ParameterCode.GameRef, AvatarId },
                { (byte)ParameterCode.CharacterId, SelectCharacterGame.selectedCharacterID } };
        }

        /// <summary>
        /// The camera was attached to a zone: the player is in that world and its scene (named by the
        /// zone id) loads; a player who left from a station goes back into the workshop instead.
        /// </summary>
        public void OnCameraAttached(string newZoneId, byte operationRang)
        {
            zoneId = newZoneId;
            GameData.instance.World.SetName(newZoneId);
            if (Engine.startAtStation)
            {
                EnterWorkshop(WorkshopStrategyType.Defense);
                return;
            }
            SetStrategy(GameState.NebulaGameWorldEntered);
            LoadScenesAlternate.Load(newZoneId);
        }

        /// <summary>The world scene has loaded: the server spawns the player's ship in it.</summary>
        public void OnSceneLoaded(string scene)
        {
            if (CurrentStrategy == GameState.NebulaGameWorldEntered && scene == zoneId)
            {
                SendOperation((byte)GameOperationCode.SpawnItem, Pilot());
            }
        }

        /// <summary>The workshop replies switch the state once the server has moved the player.</summary>
        public override void OnOperationResponse(ExitGames.Client.Photon.OperationResponse response)
        {
            base.OnOperationResponse(response);
            if (response.ReturnCode != 0)
            {
                return;
            }
            if (response.OperationCode == (byte)GameOperationCode.EnterWorkshop)
            {
                // The ship leaves the world (kept as the saved player); the hangar of the pilot's race shows it.
                Engine.startAtStation = true;
                ClearItems();
                SetStrategy(GameState.NebulaGameWorkshopEntered);
                LoadScenesAlternate.Load(playerRace == Race.Borguzands ? "BAngar" : playerRace == Race.Criptizoids ? "CAngar" : "HAngar");
            }
            else if (response.OperationCode == (byte)GameOperationCode.ExitWorkshop)
            {
                Engine.startAtStation = false;
                SetStrategy(GameState.NebulaGameWorldEntered);
                LoadScenesAlternate.Load(zoneId);
            }
            else if (response.OperationCode == (byte)GameOperationCode.ExecAction && (string)response.Parameters[(byte)ParameterCode.Action] == "ChangeWorld")
            {
                // The server moved the ship to the other world: the camera leaves this zone and attaches to the new one.
                OnCameraDetached();
                SendOperation((byte)GameOperationCode.AttachInterestArea, Pilot());
            }
        }

        /// <summary>The camera left the zone: its objects are forgotten.</summary>
        public void OnCameraDetached()
        {
            zoneId = string.Empty;
            ClearItems();
        }

        public void SetServerId(string id)
        {
            serverId = id;
        }

        /// <summary>An activator object was switched on or off: its view is shown or hidden.</summary>
        public void OnActivator(string id, byte type, bool activate)
        {
            Item item;
            if (TryGetItem(type, id, out item) && item.View)
            {
                item.View.SetActive(activate);
            }
        }

        /// <summary>A drone hit an object: the damage shows over the object.</summary>
        public void OnDamageDron(DamageDron damage)
        {
            Item target;
            if (TryGetItem(damage.targetType, damage.targetId, out target) && target.Component)
            {
                target.Component.AddDamageMassage(damage.damage, true, false, damage.isCritical);
            }
        }

        /// <summary>A drone healed an object: the heal is added to its health and shows over it.</summary>
        public void OnHealDron(HealDron heal)
        {
            Item target;
            if (TryGetItem(heal.targetType, heal.targetId, out target))
            {
                if (target.damagable != null)
                {
                    target.damagable.Heal(heal.heal);
                }
                if (target.Component)
                {
                    target.Component.AddDamageMassage(heal.heal, true, true, false);
                }
            }
        }

        /// <summary>A heal shot reached its target: the heal is added to the target's health.</summary>
        public void OnItemHeal(HealShotEventInfo healInfo)
        {
            Item target;
            if (TryGetItem((byte)healInfo.targetType, healInfo.targetID, out target))
            {
                if (target.damagable != null)
                {
                    target.damagable.Heal(healInfo.healValue);
                }
                if (target.Component)
                {
                    target.Component.AddDamageMassage(healInfo.healValue, true, true, false);
                }
            }
        }

        public static void OnShipModelUpdated(NetworkGame game, Hashtable info)
        {
            if (info != null)
            {
                game.Engine.GameData.ship.ShipModel.ParseInfo(info);
            }
        }

        /// <summary>An object's model changed: its view shows the new model in place of the old one.</summary>
        private static void OnModelChanged(string id, byte type, string model)
        {
            Item item;
            if (Instance() != null && Instance().TryGetItem(type, id, out item) && item.Component)
            {
                item.Component.SetModel(model);
            }
        }

        /// <summary>A view distance set in the world's settings goes to the game server, as the one of the connect.</summary>
        private static void OnSettingChanged(string key, float value)
        {
            if (key == UserSettings.kNetworkDistance && Instance() != null && Instance().CurrentStrategy == GameState.NebulaGameWorldEntered)
            {
                Instance().SendOperation((byte)GameOperationCode.SetViewDistance, new Dictionary<byte, object> { { (byte)ParameterCode.ViewDistance, value } });
            }
        }

        /// <summary>A construction site started or finished: the object's view shows it (its Construct, if it has one).</summary>
        private static void OnUnderConstructChanged(string id, byte type, bool underConstruct)
        {
            Item item;
            if (Instance() == null || !Instance().TryGetItem(type, id, out item) || !item.View)
            {
                return;
            }
            var construct = item.View.GetComponentInChildren<Construct>();
            if (construct && underConstruct)
            {
                construct.MakeConstruct();
            }
            else if (construct)
            {
                construct.MakeUnconstruct();
            }
        }

        public static void OnInventoryUpdated(NetworkGame game, Hashtable info)
        {
            if (info != null)
            {
                game.Engine.GameData.inventory.Clear();
                game.Engine.GameData.inventory.ParseInfo(info);
            }
        }

        #endregion

        #region Requests

        /// <summary>Calls a named action of the player's ship on the server.</summary>
        public void ExecAction(string action, params object[] arguments)
        {
            var parameters = Pilot();
            parameters[(byte)ParameterCode.Action] = action;
            parameters[(byte)ParameterCode.Parameters] = arguments;
            SendOperation((byte)GameOperationCode.ExecAction, parameters);
        }

        /// <summary>Asks for the galaxy's worlds (owners, attacks, players) for GameData.worlds.</summary>
        public void GetWorlds()
        {
            SendOperation((byte)GameOperationCode.GetWorlds, new Dictionary<byte, object>());
        }

        public void EnterWorkshop(WorkshopStrategyType type)
        {
            SendOperation((byte)GameOperationCode.EnterWorkshop, new Dictionary<byte, object> { { (byte)ParameterCode.StrategyType, (byte)type } });
        }

        public void ExitWorkshop()
        {
            SendOperation((byte)GameOperationCode.ExitWorkshop, new Dictionary<byte, object>());
        }

        /// <summary>Takes a stack of the container's content into the ship's cargo.</summary>
        public void AddFromContainer(string containerId, ItemType containerType, string itemId)
        {
            SendOperation((byte)GameOperationCode.AddFromContainer, new Dictionary<byte, object> {
                { (byte)ParameterCode.ItemId, containerId },
                { (byte)ParameterCode.ItemType, (byte)containerType },
                { (byte)ParameterCode.ContentId, itemId } });
        }

        /// <summary>Asks for the content of a chest; the reply fills it.</summary>
        public void RequestContainer(string containerId, byte containerType)
        {
            SendOperation((byte)GameOperationCode.RequestContainer, new Dictionary<byte, object> {
                { (byte)ParameterCode.ItemId, containerId },
                { (byte)ParameterCode.ItemType, containerType } });
        }

        /// <summary>Opens an asteroid to take its ore; the reply fills it with what it holds.</summary>
        public void MoveAsteroidToInventory(string asteroidId)
        {
            SendOperation((byte)GameOperationCode.MoveAsteroidToInventory, new Dictionary<byte, object> {
                { (byte)ParameterCode.ItemId, asteroidId },
                { (byte)ParameterCode.ItemType, (byte)ItemType.asteroid } });
        }

        public void Respawn()
        {
            SendOperation((byte)GameOperationCode.Respawn, Pilot());
        }

        /// <summary>Leaves the world for another one after the delay (the jump animation).</summary>
        public static void ChangeWorld(string worldId, float delay)
        {
            var game = Instance();
            game.SetStrategy(GameState.NebulaGameChangingWorld);
            game.Engine.StartCoroutine(game.CorChangeWorld(worldId, delay));
        }

        private IEnumerator CorChangeWorld(string worldId, float delay)
        {
            yield return new WaitForSeconds(delay);
            ExecAction("ChangeWorld", worldId);
        }

        public void GetPlanetInfo(string planetId)
        {
            ExecAction("GetPlanetInfo", planetId);
        }

        public void GetMiningStationInfo(string stationId, byte stationType)
        {
            ExecAction("GetMiningStationInfo", stationId, stationType);
        }

        public void CollectElementsFromMiningStation(string stationId)
        {
            ExecAction("CollectElementsFromMiningStation", stationId);
        }

        public void CreateMiningStation(string planetId, string inventoryItemId, int slotNumber)
        {
            ExecAction("CreateMiningStation", planetId, inventoryItemId, slotNumber);
        }

        public void GetPassiveBonuses()
        {
            ExecAction("GetPassiveBonuses");
        }

        public void StartLearning(int bonusType)
        {
            ExecAction("StartLearning", bonusType);
        }

        public void MakeOutpostFromItem(string inventoryItemId)
        {
            ExecAction("MakeOutpostFromItem", inventoryItemId);
        }

        public void MakeFortificationFromItem(string inventoryItemId)
        {
            ExecAction("MakeFortificationFromItem", inventoryItemId);
        }

        public void MakeTurretFromItem(string inventoryItemId)
        {
            ExecAction("MakeTurretFromItem", inventoryItemId);
        }

        public void ApplyRepairKit(string inventoryItemId)
        {
            ExecAction("ApplyRepairKit", inventoryItemId);
        }

        public void ApplyRepairPatch(string inventoryItemId)
        {
            ExecAction("ApplyRepairPatch", inventoryItemId);
        }

        public void ApplyUpgradeToFortification(string fortificationId, string inventoryItemId)
        {
            ExecAction("ApplyUpgradeToFortification", fortificationId, inventoryItemId);
        }

        public void ApplyUpgradeToOutpost(string outpostId, string inventoryItemId)
        {
            ExecAction("ApplyUpgradeToOutpost", outpostId, inventoryItemId);
        }

        public void CreatePersonalBeacon(string inventoryItemId)
        {
            ExecAction("CreatePersonalBeacon", inventoryItemId);
        }

        #endregion
    }
}
