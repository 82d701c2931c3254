/*
 * Dispatches custom server events by sub-code. The constructor maps each CustomEventCode to a
 * private handler, and Handle reads the sub-code parameter and calls the matching handler. Each
 * handler reads the entity id, item type and data parameters. It then either changes client state
 * directly (items held by the network game, the avatar's view, combat stats) or forwards parsed
 * objects through Nebula.Events and UnityEvents. Handlers reach items either through the game
 * argument cast to NetworkGame or through NetworkGame.Instance(). Several handlers log instead of
 * acting when the data hashtable or an item's view is missing.
 */
using Nebula.Mmo.Games.Strategies;
using Common;
using System.Collections.Generic;
using Nebula.Mmo.Objects;
using UnityEngine;
using Nebula.Client;
using Nebula.Mmo.Items;
using Nebula.Client.Combat;
using Game.Space;
using ExitGames.Client.Photon;
using Nebula;
using Nebula.UI;

namespace Nebula.Mmo.Games.Strategies.Events.Game {
	public class GenericMultiEvent : BaseGenericEvent {

		/// <summary>
		/// Lookup from event sub-code to handler. It is filled once in the constructor and not
		/// changed afterwards, so each code can appear only once there or Add throws.
		/// </summary>
		private readonly Dictionary<CustomEventCode, System.Action<BaseGame, EventData>> handlers;
		public GenericMultiEvent() {
			handlers = new Dictionary<CustomEventCode, System.Action<BaseGame, EventData>> ();
			handlers.Add (CustomEventCode.TargetUpdate, OnTargetUpdate);
			handlers.Add (CustomEventCode.JumpToPosition, OnJumpToPosition);
			handlers.Add (CustomEventCode.Activator,     OnActivator);
			handlers.Add (CustomEventCode.ReceiveExp,    OnReceiveExp);
			handlers.Add (CustomEventCode.WasKilled, OnWasKilled);
			handlers.Add (CustomEventCode.UpdateCombatStats, OnUpdateCombatStats);
			handlers.Add (CustomEventCode.TeleportationJump, OnTeleportJump);
			handlers.Add (CustomEventCode.SubZoneUpdated, OnUpdateSubZone);
			handlers.Add (CustomEventCode.SetPosition, OnSetPos);
			handlers.Add (CustomEventCode.Resurrect, OnResurrect);
			handlers.Add (CustomEventCode.ModelUpdated, OnModelChanged);
			handlers.Add (CustomEventCode.UnderConstructUpdated, OnUnderConstructChanged);
			handlers.Add (CustomEventCode.PlanetInfoReceived, OnGetPlanetInfo);
			handlers.Add (CustomEventCode.MinigStationInfoReceived, OnGetMiningStationInfo);
			handlers.Add (CustomEventCode.PAssiveBonusCompleted, OnPassiveBonusComplete);
			handlers.Add (CustomEventCode.PassiveBonusesUpdate, OnPassiveBonusesUpdate);
			handlers.Add (CustomEventCode.DamageDron, OnDamageDron);
			handlers.Add (CustomEventCode.HealDron, OnHealDron);
			handlers.Add (CustomEventCode.UpdateWorldRace, OnWorldRaceChanged);
		}

		public override void Handle(BaseGame game, EventData eventData){
			// The boxed sub-code is unboxed as a byte first, because unboxing needs the exact
			// stored type, and only then converted to the enum.
			var eventCode = (CustomEventCode)(byte)eventData.Parameters [(byte)ParameterCode.SubCode];
			// Sub-codes with no registered handler are ignored without logging.
			if (handlers.ContainsKey (eventCode)) {
				handlers [eventCode] (game, eventData);
			}
		}

		/// <summary>
		/// Announces that a world changed race. The Race parameter is read as the old race and
		/// LastRace as the new one, and both default to Neutral. The message is shown in the event
		/// messages, logged, and followed by a notification sound.
		/// </summary>
		void OnWorldRaceChanged(BaseGame game, EventData eventData){
			Debug.Log ("OnWorldRaceChanged... ".Color("yellow"));
			Hashtable properties = eventData.Parameters [(byte)ParameterCode.Data] as Hashtable;
			string worldId = properties.GetValue (ParameterCode.PersistentEntityId, string.Empty);
			Race oldRace = (Race)properties.GetValue<byte> (ParameterCode.Race, (byte)Race.Neutral);
			Race newRace = (Race)properties.GetValue<byte> (ParameterCode.LastRace, (byte)Race.Neutral);

			// Without a world id there is no zone to name, so nothing is announced.
			if (string.IsNullOrEmpty (worldId)) {
				Debug.Log ("world id is empty...".Color("purple"));
				return;
			}

			string eventMessage = ResourceString ("world_change_race");
			Nebula.Client.Res.ResZoneInfo zoneInfo = NRes.Get.raw.ZoneForId (worldId);
			string zoneName = ResourceString (zoneInfo.DisplayName());
			// The resource text receives three arguments in this order: zone display name, old
			// race, new race.
			string msg = string.Format (eventMessage, zoneName, GetColorredRaceName(oldRace), GetColorredRaceName(newRace));
			Debug.Log (msg.Color ("yellow"));
			EventMessages.AddMsg (msg);
			AudioControloller.Get.PlayUI (Resources.UISoundType.Notification);
		}

		/// <summary>
		/// Colors the localized race name by race: Empire red, Federation green, Pirates light
		/// blue, and any other value, such as Neutral, white.
		/// </summary>
		string GetColorredRaceName(Race race){
			string raceName = NRes.Get.strings.Race (race);
			switch (race) {
			case Race.Empire:
				return raceName.Color ("red");
			case Race.Federation:
				return raceName.Color ("green");
			case Race.Pirates:
				return raceName.Color ("lightblue");
			}

			return raceName.Color ("white");
		}

		/// <summary>
		/// Builds a HealDron from the entity id, item type and data hashtable and hands it to the
		/// network game. If the hashtable is missing, the event is only logged.
		/// </summary>
		void OnHealDron(BaseGame game, EventData eventData){
			string id = (string)eventData.Parameters [(byte)ParameterCode.PersistentEntityId];
			byte itemType = (byte)eventData.Parameters [(byte)ParameterCode.ItemType];
			Hashtable properties = eventData.Parameters [(byte)ParameterCode.Data] as Hashtable;
			if (properties != null) {
				HealDron healDron = new HealDron (id, itemType, properties);
				NetworkGame.Instance ().OnHealDron (healDron);
			} else {
				Debug.Log ("CustomEventCode.HealDron: dron info is null".Color("purple"));
			}
		}

		/// <summary>
		/// Same pattern as OnHealDron, but builds a DamageDron and passes it to OnDamageDron.
		/// </summary>
		void OnDamageDron(BaseGame game, EventData eventData){
			string id = (string)eventData.Parameters [(byte)ParameterCode.PersistentEntityId];
			byte itemType = (byte)eventData.Parameters [(byte)ParameterCode.ItemType];
			Hashtable properties = eventData.Parameters [(byte)ParameterCode.Data] as Hashtable;
			if (properties != null) {
				DamageDron dmgDron = new DamageDron (id, itemType, properties);
				NetworkGame.Instance ().OnDamageDron (dmgDron);
			} else {
				Debug.Log ("CustomEventCode.DamageDron: dron inso is null".Color("purple"));
			}
		}

		/// <summary>
		/// Parses the player's whole passive bonus set from the data hashtable and raises the
		/// received event. A missing hashtable is only logged.
		/// </summary>
		void OnPassiveBonusesUpdate(BaseGame game, EventData eventData){
			Hashtable properties = eventData.Parameters [(byte)ParameterCode.Data] as Hashtable;
			if (properties != null) {
				Nebula.Client.PassiveBonuses.PlayerPassiveBonuses bonuses = new Nebula.Client.PassiveBonuses.PlayerPassiveBonuses (properties);
				UnityEvents.EvtPlayerPassiveBonusesReceived (bonuses);
				Debug.Log ("passive bonuses received evet success".Color("lightblue"));
			} else {
				Debug.Log ("CustomEventCode.PassiveBonusesUpdate: bonuses hash is null".Color("purple"));
			}
		}

		/// <summary>
		/// Parses one completed passive bonus and raises the completion event. A missing hashtable
		/// is only logged.
		/// </summary>
		void OnPassiveBonusComplete(BaseGame game, EventData eventData){
			Hashtable properties = eventData.Parameters [(byte)ParameterCode.Data] as Hashtable;
			if (properties != null) {
				Nebula.Client.PassiveBonuses.PassiveBonusInfo bonus = new  Nebula.Client.PassiveBonuses.PassiveBonusInfo(properties);
				UnityEvents.EvtPassiveBonusComplete (bonus);
				Debug.Log ("passive bonus complete event success".Color("lightblue"));
			} else {
				Debug.Log ("CustomEventCode.PAssiveBonusCompleted: bonus hash is (null)".Color("purple"));
			}
		}

		/// <summary>
		/// Parses mining station info from the data hashtable and raises the received event for
		/// listeners.
		/// </summary>
		void OnGetMiningStationInfo(BaseGame game, EventData eventData){
			Hashtable properties = eventData.Parameters [(byte)ParameterCode.Data] as Hashtable;
			if (properties != null) {
				Nebula.Client.MiningStationInfo miningInfo = new Nebula.Client.MiningStationInfo (properties);
				UnityEvents.EvtMiningStationInfoReceived (miningInfo);
				Debug.Log ("Mining station info event received".Color ("yellow"));
			} else {
				Debug.Log ("ERROR: mining station hash is null...".Color("cyan"));
			}
		}

		/// <summary>
		/// Parses planet object info and raises the received event. A missing hashtable is logged
		/// as an error.
		/// </summary>
		void OnGetPlanetInfo(BaseGame game, EventData eventData){
			Hashtable properties = eventData.Parameters [(byte)ParameterCode.Data] as Hashtable;
			if (properties != null) {
				Nebula.Client.Planets.PlanetObjectInfo planetInfo = new Nebula.Client.Planets.PlanetObjectInfo (properties);
				UnityEvents.EvtPlanetObjectInfoReceived (planetInfo);
			} else {
				Debug.Log ("ERROR: planet hash is null...".Color("cyan"));
			}
		}

		/// <summary>
		/// Here the data parameter is a plain model id string rather than a hashtable. It is
		/// forwarded with the entity id and item type.
		/// </summary>
		void OnModelChanged(BaseGame game, EventData eventData){
			string id = (string)eventData.Parameters [(byte)ParameterCode.PersistentEntityId];
			byte itemType = (byte)eventData.Parameters [(byte)ParameterCode.ItemType];
			string modelId = (string)eventData.Parameters [(byte)ParameterCode.Data];
			Nebula.Events.EvtModelChanged (id, itemType, modelId);
			Debug.Log (string.Format("Change model event fire {0}:{1}:{2}", (ItemType)itemType, id, modelId).Color("blue"));
		}

		/// <summary>
		/// Here the data parameter is a bool saying whether the item is under construction.
		/// </summary>
		void OnUnderConstructChanged(BaseGame game, EventData eventData){
			string id = (string)eventData.Parameters [(byte)ParameterCode.PersistentEntityId];
			byte itemType = (byte)eventData.Parameters [(byte)ParameterCode.ItemType];
			bool underConstruct = (bool)eventData.Parameters [(byte)ParameterCode.Data];
			Nebula.Events.EvtUnderConstructChanged (id, itemType, underConstruct);
			Debug.Log (string.Format("Under construct changed {0}:{1}:{2}", (ItemType)itemType, id, underConstruct).Color("lime"));
		}

		/// <summary>
		/// Here the data parameter is an int sub-zone. The item is updated only if the network game
		/// already knows it; otherwise the event is dropped.
		/// </summary>
		void OnUpdateSubZone(BaseGame game, EventData eventData){
			string id = (string)eventData.Parameters [(byte)ParameterCode.PersistentEntityId];
			byte itemType = (byte)eventData.Parameters [(byte)ParameterCode.ItemType];
			int subZone = (int)eventData.Parameters [(byte)ParameterCode.Data];
			NetworkGame ngame = game as NetworkGame;
			Item item;
			if (ngame.TryGetItem (itemType, id, out item)) {
				item.SetSubZone (subZone);
				Debug.Log (string.Format ("Item {0} change sub zone to {1}",
				    (Common.ItemType)itemType, subZone));
			}
		}

		void OnTeleportJump(BaseGame game, EventData eventData){
			Hashtable properties = Properties (eventData);
			// A missing return code falls back to the value of ReturnCode.RPCInvalidProtocol. Any
			// code other than Ok is formatted and written to the on-screen log, and no jump
			// happens.
			Common.RPCErrorCode errorCode = (Common.RPCErrorCode)properties.GetValue<int> (ParameterCode.ReturnCode, (int)Common.ReturnCode.RPCInvalidProtocol);
			if (errorCode != Common.RPCErrorCode.Ok) {
				MainCanvas.Get.logView.Add (MainCanvas.Get.logView.formatter.FormatRPCError (errorCode));
				return;
			}
				
			string gameId = properties.GetValue (ParameterCode.PersistentEntityId, string.Empty);
			Item destination;
			// The destination id is looked up only among mining stations. The jump event fires
			// with the station's world position, and only if its view exists.
			if (NetworkGame.Instance ().TryGetItem ((byte)ItemType.MiningStation, gameId, out destination)) {
				if (destination.View) {
					Nebula.Events.EvtTeleportJump (gameId, destination.View.transform.position);
				}
			}
				
		}

		/// <summary>
		/// Replaces the shared combat stats from the data hashtable before notifying listeners, so
		/// listeners read the new values. Missing properties are logged as an error.
		/// </summary>
		void OnUpdateCombatStats(BaseGame game, EventData eventData){
			Hashtable properties = Properties (eventData);
			if (properties == null) {
				UnityEngine.Debug.LogError ("Combat Stats Update Event properties null");
				return;
			}

			GameData.instance.stats.ParseInfo (properties);
			Nebula.Events.EvtCombatStatsUpdated ();
		}

		/// <summary>
		/// Triggers death handling on the BaseSpaceObject component of the killed item. Items
		/// unknown to the game, or without a view, are skipped.
		/// </summary>
		void OnWasKilled(BaseGame game, EventData eventData){
			UnityEngine.Debug.Log (string.Format ("On Was Killed spanwed"));
			string id = (string)eventData.Parameters [(byte)ParameterCode.PersistentEntityId];
			byte itemType = (byte)eventData.Parameters [(byte)ParameterCode.ItemType];
			NetworkGame ngame = game as NetworkGame;
			Item item;
			if (ngame.TryGetItem (itemType, id, out item)) {
				if (item.View) {
					item.View.GetComponent<BaseSpaceObject> ().OnWasKilled ();
				}
			}
		}

		void OnReceiveExp(BaseGame game, EventData eventData){
			Hashtable properties = Properties (eventData);
			// Missing ExpCount is reported as 0 experience gained.
			int expCount = properties.GetValue<int> (ParameterCode.ExpCount, 0);
			Nebula.Events.OnExpAdded (expCount);
		}

		/// <summary>
		/// Passes the Activate flag, false when absent, to the network game together with the
		/// entity id and item type.
		/// </summary>
		void OnActivator(BaseGame game, EventData eventData){
			NetworkGame ngame = game as NetworkGame;
			string id = (string)eventData.Parameters [(byte)ParameterCode.PersistentEntityId];
			byte itemType = (byte)eventData.Parameters [(byte)ParameterCode.ItemType];
			Hashtable properties = Properties (eventData);
			bool activate = properties.GetValue<bool> (ParameterCode.Activate, false);
			ngame.OnActivator (id, itemType, activate);
		}

		/// <summary>
		/// Moves either the local player or another item to a jump position. A missing position
		/// defaults to the origin, since the fallback array holds three zeros.
		/// </summary>
		void OnJumpToPosition(BaseGame game, EventData eventData){
			NetworkGame ngame = game as NetworkGame;
			
			string id = (string)eventData.Parameters [(byte)ParameterCode.PersistentEntityId];
			byte itemType = (byte)eventData.Parameters [(byte)ParameterCode.ItemType];

			// This check comes first, so jumps of other items are also ignored while the avatar or
			// its view is missing.
			if (ngame.Avatar == null || (!ngame.Avatar.View)) {
				return;
			}
			Hashtable properties = eventData.Parameters [(byte)ParameterCode.Data] as Hashtable;
			float[] pos = properties.GetValue<float[]> (ParameterCode.Position, new float[3]);
			Vector3 jumpPos = new Vector3 (pos[0], pos[1], pos[2]);
			int jumpId = properties.GetValue<int> (ParameterCode.JumpId, -1);
			// A JumpId of -1 (absent) or an id equal to the avatar's id moves the local player.
			// Any other case plays a skill jump on that item's component. For example, JumpId 7
			// with another ship's id calls JumpFromSkill with 7, while JumpId -1 moves the local
			// player even if the id names another ship.
			if (jumpId == -1 || id == NetworkGame.Instance().AvatarId) {
				ngame.Avatar.View.GetComponent<MyPlayerSpaceObject> ().SetJumpTargetPosition (jumpPos);
				UnityEngine.Debug.Log (string.Format ("Event Jump To Position = {0}", jumpPos));
			} else {
				Item item;
				if (ngame.TryGetItem (itemType, id, out item)) {
					if (item.View) {
						item.Component.JumpFromSkill (jumpPos, jumpId);
					}
				}
			}
		}

		void OnSetPos(BaseGame game, EventData eventData){
			string gameId = (string)eventData.Parameters [(byte)ParameterCode.PersistentEntityId];
			// The position goes to the local avatar whenever IsPlayer accepts the id; the id is
			// not compared with the avatar's own.
			if (NetworkGame.IsPlayer (gameId)) {
				Hashtable properties = eventData.Parameters [(byte)ParameterCode.Data] as Hashtable;
				// The position is read straight from the hashtable as a float array of x, y, z.
				float[] pos = (float[])properties [ParameterCode.Position.toByte()];
				Item player = NetworkGame.Instance().Avatar;
				if (player != null &&  player.View) {
					Vector3 position = new Vector3 (pos [0], pos [1], pos [2]);
					(player.Component as MyPlayerSpaceObject).OnSetPosition (position);
				}
			}
		}

		/// <summary>
		/// Calls OnResurrect on the item's component, but only if the item is known and has a view.
		/// </summary>
		void OnResurrect(BaseGame game, EventData eventData){
			string gameId = (string)eventData.Parameters [(byte)ParameterCode.PersistentEntityId];
			byte itemType = (byte)eventData.Parameters [(byte)ParameterCode.ItemType];
			Item item;
			if (NetworkGame.Instance().TryGetItem (itemType, gameId, out item)) {
				if (item.View) {
					item.Component.OnResurrect ();
				}
			}
		}

		void OnTargetUpdate(BaseGame game, EventData eventData){
			Hashtable properties = eventData.Parameters [(byte)ParameterCode.Data] as Hashtable;
			// Missing values default to no target, an empty id and item type 0.
			bool hasTarget = properties.Value<bool> ((byte)ParameterCode.HasTarget, false);
			string id = properties.Value<string> ((byte)ParameterCode.PersistentEntityId, string.Empty);
			byte itemType = properties.Value<byte> ((byte)ParameterCode.ItemType, (byte)0);
			// Without an avatar nothing is applied. Otherwise the target is set first, and then
			// the updated and set events are raised in that order.
			if (NetworkGame.Instance().Avatar != null) {
				Debug.Log (string.Format ("Target update event {0}:{1}:{2}", hasTarget, id, (ItemType)itemType));
				NetworkGame.Instance ().Avatar.Target.SetTarget (hasTarget, id, itemType);
				Nebula.Events.EvtTargetUpdated (hasTarget);
				Nebula.Events.EvtTargetSetted ();
			}
		}
	}
}
