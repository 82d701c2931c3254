/*
 * Fills a map panel with the details of one chosen star system and lets the player jump there.
 * SetSystem stores the system id in mSystem, reads the world info, zone and location records for
 * it, and writes localized, color-coded text into the labels. OnEnable replays SetSystem from
 * mSystem, or clears the labels when no system was set. JumpAllowed decides whether the jump
 * button shows and, through its out flag, which warning text appears. OnJumpButton hides the map,
 * turns the camera and ship, then asks the network layer to change world to mSystem.
 */
using System;
using Common;
using Game.Space;
using Nebula.Client.Res;
using Nebula.Client.Worlds;
using Nebula.Keyboard;
using Nebula.Resources;
using UnityEngine;
using UnityEngine.UI;
using Nebula.Mmo.Items;
using Nebula.Mmo.Items.Components;
using Nebula.Mmo.Objects;
using Nebula.Mmo.Games;

namespace Nebula.UI
{
	public class MapView : BaseView, IModalView
	{
		/// <summary>
		/// Backing field for mResourceStrings; it stays null until that property is first read.
		/// </summary>
		Resources.StringSubCache<string> m_ResourceStrings;
		public Toggle worldToggle;
		public Toggle systemToggle;
		public Text systemNameLabel;
		public Text systemLevelLabel;
		public Text systemTypeLabel;
		public Text sourceRaceLabel;
		public Text currentRaceLabel;
		public Text underAttackLabel;
		public Text playerInSystemLabel;
		public Button jumpButton;
		public Text jumpWarningLabel;

		/// <summary>
		/// Id of the system last passed to SetSystem. It is null until then, and OnJumpButton uses
		/// it as the jump target.
		/// </summary>
		string mSystem;

		/// <summary>
		/// Wraps the shared string table the first time it is read and returns the same cache on
		/// every later read.
		/// </summary>
		Resources.StringSubCache<string> mResourceStrings
		{
			get
			{
				if (m_ResourceStrings == null)
				{
					m_ResourceStrings = new Resources.StringSubCache<string>(Singleton<NRes>.Get.strings);
				}

				return m_ResourceStrings;
			}
		}

		public override void Setup(object objData)
		{
			// Invoke calls DestroyWaitView by its name after 0.2 seconds, so renaming that method
			// would silently stop the wait panel from being removed.
			Invoke("DestroyWaitView", 0.2f);
		}

		void DestroyWaitView()
		{
			Singleton<MainCanvas>.Get.Destroy(CanvasPanelType.WaitView);
		}

		/// <summary>
		/// Unity calls this each time the panel becomes active, so every reopen reads fresh world
		/// info for the stored system instead of showing stale labels.
		/// </summary>
		void OnEnable()
		{
			if (string.IsNullOrEmpty(mSystem))
			{
				Clear();
			}
			else
			{
				SetSystem(mSystem);
			}
		}

		public void OnWorldToggle()
		{
			if (worldToggle.isOn)
			{
				MapController.ShowWorldMap();
			}
		}

		public void OnSystemToggle()
		{
			if (systemToggle.isOn)
			{
				MapController.ShowSystemMap();
			}
		}

		public void OnJumpButton()
		{
			// The map is hidden before any checks, so it closes even when the player or its view
			// is missing and the method returns early.
			MapController.Hide();

			var player = G.PlayerItem;
			if(player == null)
            {
				return;
            }

			var playerView = player.View;
			if(!playerView)
            {
				return;
			}

			InputManager.mTouchsIsActive = false;

			// Only the RTS and Touch camera strategies are turned toward the ship's facing, and
			// for these two types the strategy is cast to NormalCameraStrategy.
			CameraStrategyType strategyType = MouseOrbitRotateZoom.Get.getCurrentStrategy().GetCameraStrategyType();
			if (strategyType == CameraStrategyType.RTS || strategyType == CameraStrategyType.Touch)
			{
				(MouseOrbitRotateZoom.Get.getCurrentStrategy() as NormalCameraStrategy).RotateToTarget(playerView.transform.forward);
			}

			// The ship starts its forward jump before the world change to mSystem is requested.
			playerView.GetComponentInChildren<MyPlayerSpaceObject>().JumpForward(5f);

			NetworkGame.ChangeWorld(mSystem, 4.0f);
		}

		public void OnCloseButton()
		{
			Close();
		}

		public static void Close()
		{
			MapController.Hide();
			
			Singleton<AudioControloller>.Get.PlayUI(UISoundType.ButtonClick);
		}

		public void SetSystem(string system)
		{
			// mSystem is updated before the lookups, so if any lookup below fails and returns
			// early, the labels keep their old text but OnEnable will retry this same id.
			mSystem = system;
			
			WorldInfo serverInfo = GameData.instance.worlds.GetWorld(mSystem);
			if (serverInfo == null)
			{
				Debug.LogErrorFormat("Server info null for system = {0}", mSystem);
				return;
			}

            Nebula.Client.Res.ResZoneInfo resZoneInfo = Singleton<NRes>.Get.raw.ZoneForId(system);
			if (resZoneInfo == null)
			{
				Debug.LogErrorFormat("Resource zone info (null) for system = {0}", mSystem);
				return;
			}

            Nebula.Client.Res.Location resLocationInfo = Singleton<NRes>.Get.raw.locations.GetLocation(mSystem);
			if (resLocationInfo == null)
			{
				Debug.LogErrorFormat("Resource location info (null) for system = {0}", mSystem);
				return;
			}
			
			// Each String(key, fallback) call passes the key itself as its fallback, so a missing
			// translation shows the raw key. The looked-up value fills the format's {0} slot.
			string sysNameStrFormat = mResourceStrings.String("system_name", "system_name");
			string systemName = mResourceStrings.String(resZoneInfo.DisplayName(), resZoneInfo.DisplayName());
			systemNameLabel.text = string.Format(sysNameStrFormat, systemName);
			// The name is colored by the race that holds the system now, not by the race it
			// started with.
			systemNameLabel.color = RaceColor(serverInfo.currentRace);
			
			string sysLevelStrFormat = mResourceStrings.String("system_level", "system_level");
			string sysLevel = resLocationInfo.level.ToString();
			systemLevelLabel.text = string.Format(sysLevelStrFormat, sysLevel);
			// Green when the player's level is at least the system level, else red. For example, a
			// level 12 player sees a level 10 system in green and a level 15 system in red.
			systemLevelLabel.color = SystemLevelColor(resLocationInfo.level);
			
			string sysTypeStrFormat = mResourceStrings.String("system_type", "system_type");
			string sysType = mResourceStrings.String(GetWorldTypeStringKey(resLocationInfo.type), GetWorldTypeStringKey(resLocationInfo.type));
			systemTypeLabel.text = string.Format(sysTypeStrFormat, sysType);
			systemTypeLabel.color = GetWorldTypeStringColor(resLocationInfo.type);
				
			string sourceRaceStrFormat = mResourceStrings.String("source_race", "source_race");
			string sourceRace = Singleton<NRes>.Get.strings.Race(serverInfo.startRace);
			sourceRaceLabel.text = string.Format(sourceRaceStrFormat,  sourceRace);
			sourceRaceLabel.color = RaceColor(serverInfo.startRace);
			
			string currentRaceStrFormat = mResourceStrings.String("current_race", "current_race");
			string currentRace = Singleton<NRes>.Get.strings.Race(serverInfo.currentRace);
			currentRaceLabel.text = string.Format(currentRaceStrFormat, currentRace);
			currentRaceLabel.color = RaceColor(serverInfo.currentRace);

			string underAttackStrFormat = mResourceStrings.String("under_attack", "under_attack");
			string underAttack = string.Empty;
			if (serverInfo.underAttack)
			{
				underAttack = mResourceStrings.String("yes", "yes").ToUpper();
			}
			else
			{
				underAttack = mResourceStrings.String("no", "no").ToUpper();
			}
			underAttackLabel.text = string.Format(underAttackStrFormat, underAttack);
			underAttackLabel.color = serverInfo.underAttack ? Color.red : Color.green;
			
			string playerCountStrFormat = mResourceStrings.String("players_in_system", "players_in_system");
			playerInSystemLabel.text = string.Format(playerCountStrFormat, serverInfo.playerCount);
			
			bool isMyRaceSystem = false;
			// isMyRaceSystem only has meaning together with the returned value; the warning block
			// below reads both.
			bool jumpIsAllowed = JumpAllowed(serverInfo, out isMyRaceSystem);
			if (jumpIsAllowed)
			{
				// activeSelf is checked first so SetActive runs only when the state actually
				// changes.
				if (!jumpButton.gameObject.activeSelf)
				{
					jumpButton.gameObject.SetActive(true);
				}
			}
			else
			{
				if (jumpButton.gameObject.activeSelf)
				{
					jumpButton.gameObject.SetActive(false);
				}
			}
			
			// Warning to displayed ------------------------------
			if (jumpIsAllowed)
			{
				if (isMyRaceSystem)
				{
					jumpWarningLabel.text = mResourceStrings.String("friend_system_warning", "friend_system_warning");
				}
				else
				{
					jumpWarningLabel.text = mResourceStrings.String("enemy_system_warning", "enemy_system_warning");
				}
				jumpWarningLabel.color = Color.green;
			}
			else
			{
				// A denied jump picks its warning in this order: the target is the current world,
				// then a same-race target (child worlds), then an enemy system.
				if (GameData.instance.World.Name == serverInfo.ID)
				{
					jumpWarningLabel.text = mResourceStrings.String("jump_at_self_warning", "jump_at_self_warning");
				}
				else
				{
					if (isMyRaceSystem)
					{
						if (serverInfo.worldType == WorldType.Child)
						{
							jumpWarningLabel.text = mResourceStrings.String("child_jump_warning", "child_jump_warning");
						}
						else
						{
							jumpWarningLabel.text = mResourceStrings.String("to_friend_from_enemy_system_warning", "to_friend_from_enemy_system_warning");
						}
					}
					else
					{
						jumpWarningLabel.text = mResourceStrings.String("enemy_system_warning", "enemy_system_warning");
					}
				}
				jumpWarningLabel.color = Color.red;
			}
		}

		/// <summary>
		/// Allows a jump in only two cases: the player's race holds both the current world and the
		/// target, or the target is a nearby star of the current system on the map. Child targets
		/// and the current world are refused, and so is any case where the player, its character or
		/// the current world's info is missing. The out flag tells SetSystem whether the target
		/// counts as the player's own race, which selects the warning text.
		/// </summary>
		bool JumpAllowed(WorldInfo targetServerInfo, out bool itsMyRaceSystem)
		{
			itsMyRaceSystem = false;
			MyItem playerItem = NetworkGame.player;
			if (playerItem == null)
			{
				return false;
			}

			MmoCharacterComponent player = playerItem.character;
			if (player == null)
			{
				return false;
			}

			Race playerRace = player.race;

			string system = GameData.instance.World.Name;

			WorldInfo serverInfo = GameData.instance.worlds.GetWorld(system);
			if (serverInfo == null)
			{
				return false;
			}
		
			// Child worlds are checked before any race comparison, so they are refused even for
			// the player's own race. The flag is set to true so that SetSystem shows the child
			// warning.
			if (targetServerInfo.worldType == WorldType.Child)
			{
				itsMyRaceSystem = true;
				return false;
			}
		
			if (targetServerInfo.ID == GameData.instance.World.Name)
			{
				if (playerRace == targetServerInfo.currentRace)
				{
					itsMyRaceSystem = true;
				}
				else
				{
					itsMyRaceSystem = false;
				}
				return false;
			}
		
			// For example, a Humanos player in a Humanos-held world may jump to any other
			// Humanos-held world without the neighbor check below.
			if (playerRace == serverInfo.currentRace && playerRace == targetServerInfo.currentRace)
			{
				itsMyRaceSystem = true;
				return true;
			}

			StarSystem starSystem = MapController.GetStarSystem(system);
			if (starSystem == null)
			{
				Debug.LogErrorFormat("not found star system for player system = {0}", system);
				return false;
			}

			// Past this point the target is reachable only as a map neighbor, and the flag stays
			// false. For example, a target held by the player's race, seen from an enemy-held
			// world, shows the enemy warning.
			if (starSystem.NearbyStarExist(targetServerInfo.ID))
			{
				itsMyRaceSystem = false;
				return true;
			}
		
			return false;
		}

		Color RaceColor(Race race)
		{
			switch (race)
			{
				case Race.Humanos:
					return Color.green;
				case Race.Garthog:
					return Color.red;
				case Race.Mantids:
					return Utils.RGB(15, 169, 219);
				// Race.Not is white, and unknown races log an error and also fall back to white.
				case Race.Not:
					return Color.white;
				default:
					Debug.LogError("unknown race");
					return Color.white;
			}
		}
	
		Color SystemLevelColor(int level)
		{
			// With no player or character, the level cannot be compared, so the method logs an
			// error and returns white.
			if (NetworkGame.player != null)
			{
				var MmoCharacterComponent = NetworkGame.player.character;
				if(MmoCharacterComponent != null)
                {
					if (MmoCharacterComponent.level >= level)
						return Color.green;
					else
						return Color.red;
                }				
			}

			Debug.LogError("player not found");
			return Color.white;
		}

		/// <summary>
		/// The returned key is looked up in mResourceStrings. Unknown types log an error and yield
		/// an empty key.
		/// </summary>
		string GetWorldTypeStringKey(WorldType worldType)
		{
			switch (worldType)
			{
				case WorldType.Source:
					return "type_source";
				case WorldType.Populated:
					return "type_populated";
				case WorldType.Neutral:
					return "type_neutral";
				case WorldType.Child:
					return "type_child";
				default:
					Debug.LogErrorFormat("Unknown world type = {0}", worldType);
					return string.Empty;
			}
		}

		Color GetWorldTypeStringColor(WorldType worldType)
		{
			switch (worldType)
			{
				case WorldType.Source:
					return Color.green;
				case WorldType.Populated:
					return Utils.RGB(253, 150, 28);
				case WorldType.Child:
					return Color.grey;
				case WorldType.Neutral:
					return Color.white;
				default:
					Debug.LogErrorFormat("Unknown world type = {0}", worldType);
					return Color.white;
			}
		}

		/// <summary>
		/// Used when no system has been chosen. The jump button is hidden as well, so no jump can
		/// start with a null target.
		/// </summary>
		void Clear()
		{
			systemNameLabel.text = string.Empty;
			systemLevelLabel.text = string.Empty;
			systemTypeLabel.text = string.Empty;
			sourceRaceLabel.text = string.Empty;
			currentRaceLabel.text = string.Empty;
			underAttackLabel.text = string.Empty;
			playerInSystemLabel.text = string.Empty;
			jumpWarningLabel.text = string.Empty;
			jumpButton.gameObject.SetActive(false);
		}

		public void OnCommand(KeyboardCommand command)
		{
			// Escape takes the same path as the close button, which also plays the click sound.
			if (command.code == KeyCode.Escape)
			{
				OnCloseButton();
			}
		}
	}
}
