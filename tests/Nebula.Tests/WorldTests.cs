/*
 * Integration tests that drive the game client frame by frame. They enter a world, push scripted
 * server events, click UI objects and wait until scenes load or states change, then check the game
 * state, the scene, the shared game data and the panels. Servers.Game and Servers.SelectCharacter
 * act as scripted peers: Push delivers an event to the client, Received records the operations the
 * client sent, and Answer sets the reply for one operation code. G.Game, MainCanvas.Get and
 * GameData.instance persist across the steps of a test, so each step builds on the state the
 * previous one left behind.
 */
using System.Linq;
using Client.UIC.Implementation;
using Common;
using ExitGames.Client.Photon;
using Game.Space;
using Nebula.Example;
using Nebula.Mmo.Games;
using Nebula.Mmo.Games.Strategies.Events;
using Nebula.UI;
using Nebula.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Nebula.Tests
{
    public class WorldTests : HostTest
    {
        /// <summary>
        /// The current strategy of the game client read as a GameState, so assertions check where
        /// the client's state machine stands.
        /// </summary>
        private static GameState State => G.Game.CurrentStrategy;

        /// <summary>
        /// Returns null when the panel view does not exist, because ?. skips the child search, so
        /// callers may get null instead of an exception.
        /// </summary>
        private static T Panel<T>(CanvasPanelType type) where T : Component => MainCanvas.Get.GetView(type)?.GetComponentInChildren<T>();

        /// <summary>
        /// Unlike Panel this has no null guard, so a missing view or child path throws and fails
        /// the test at the click itself.
        /// </summary>
        private static void ClickChild(CanvasPanelType type, string path) => Host.Click(MainCanvas.Get.GetView(type).transform.Find(path).gameObject);

        /// <summary>
        /// The scene name alone can match while the loading screen is still up, so the canvas
        /// loading flag must also have cleared.
        /// </summary>
        private static bool Loaded(string scene) => Application.loadedLevelName == scene && !MainCanvas.Get.mLoadingScene;

        /// <summary>
        /// Builds one event from byte-cast codes and queues it on the scripted game server; a key
        /// given twice keeps its last value because the indexer overwrites.
        /// </summary>
        private static void Push(GameServerEventCode code, params (ParameterCode, object)[] parameters)
        {
            var data = new EventData { Code = (byte)code };
            foreach (var (key, value) in parameters) data.Parameters[(byte)key] = value;
            Servers.Game.Push(data);
        }

        /// <summary>
        /// A Generic event whose SubCode marks a kill of entity "ref-pilot" typed as a player; the
        /// tests rely on it hitting the local ship, since they then wait for ShipDestroyView.
        /// </summary>
        private static void Killed() => Push(GameServerEventCode.Generic, (ParameterCode.SubCode, (byte)CustomEventCode.WasKilled),
            (ParameterCode.PersistentEntityId, "ref-pilot"), (ParameterCode.ItemType, (byte)ItemType.player));

        /// <summary>
        /// Runs once in landscape and once in portrait layout.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void PlayEntersThePilotsWorldAndBuildsTheHud(bool portrait)
        {
            var ship = EnterWorld(portrait);

            Assert.Equal(GameType.Game, MmoEngine.Get.ActiveGame);
            Assert.Equal(GameState.NebulaGameWorldEntered, State);
            Assert.Equal("B1", Application.loadedLevelName);
            Assert.Equal(Race.Borguzands, NetworkGame.playerRace);
            Assert.Equal(Workshop.B_GroundEngineer, NetworkGame.playerWorkshop);
            Assert.Equal(1000f, ship.damagable.health);
            Assert.NotNull(G.PlayerComponent);
            // The HUD texts fill in over several frames, so they are read only after these frames
            // pass.
            Frames(8);
            var info = Panel<PlayerInfo>(CanvasPanelType.PlayerInfo);
            Assert.Equal("Ara", info.nameText.text);
            Assert.Equal("0.0", info.speedText.text);
            Assert.Equal("100/100", info.energyText.text);
            Assert.True(MainCanvas.Get.logView.gameObject.activeSelf);
            Assert.True(MainCanvas.Get.hud.toggle.gameObject.activeSelf);
            Assert.True(Find<ContextTips>().toggle.gameObject.activeSelf);
        }

        [Fact]
        public void EverySceneSwitchShowsTheLoadingScreenAndGameScenesGetTheCamera()
        {
            // The first-run panel is absent on the character screen even though isFirstRun is set;
            // it appears only once B1 loads below.
            ToCharacterScreen();
            Frames(30);
            Assert.False(MainCanvas.Get.Exists(CanvasPanelType.FirstRun));
            Assert.True(UserSettings.instance.isFirstRun);

            MmoEngine.Get.EnterGame();
            // Waiting for the flag first proves that the loading screen was shown for this switch,
            // not only that the scene arrived.
            Until(() => MainCanvas.Get.mLoadingScene);
            Until(() => Loaded("B1") && MainCanvas.Get.Exists(CanvasPanelType.FirstRun));
            // The orbit camera in the scene must be the parent camera of the space scene camera,
            // with its far clip set to the distance setting.
            var camera = Find<MouseOrbitRotateZoom>().GetComponent<Camera>();
            Assert.Same(camera, Singleton<SU_SpaceSceneCamera>.Get.parentCamera);
            Assert.Equal(MmoEngine.Get.userSettings.cameraDistance, camera.farClipPlane);

            G.Game.EnterWorkshop(WorkshopStrategyType.Defense);
            Until(() => MainCanvas.Get.mLoadingScene);
            Until(() => Loaded("BAngar"));
            Operations.ExitWorkshop(G.Game);
            Until(() => MainCanvas.Get.mLoadingScene);
            Until(() => Loaded("B1") && G.PlayerComponent);
            MmoEngine.Get.ExitMenu();
            // ExitMenu raises the loading flag at once, so this is checked without waiting.
            Assert.True(MainCanvas.Get.mLoadingScene);
            Until(() => Loaded(Scenes.SelectCharacter));
        }

        [Fact]
        public void TheSyncRepliesReachTheGameDataAndTheWorkshopWaitsForTheServer()
        {
            EnterWorld();
            Assert.Equal("game", G.Game.serverId);
            Assert.Equal(Race.Criptizoids, GameData.instance.worlds.GetWorld("E1").currentRace);
            Assert.Equal("B1", GameData.instance.World.Name);
            Assert.Equal(300f, GameData.instance.ship.Weapon.optimalDistance);
            Assert.Equal("Ships/B_GroundEngineer/cm", GameData.instance.ship.ShipModel.SlotPrefabs()[ShipModelSlotType.MID]);
            // Single asserts that exactly one SetViewDistance was sent while entering the world.
            var distance = Servers.Game.Received.Single(r => r.OperationCode == (byte)GameOperationCode.SetViewDistance);
            Assert.Equal(MmoEngine.Get.userSettings.networkDistance, distance.Parameters[(byte)ParameterCode.ViewDistance]);
            float Lod() => Find<LODHandler>().GetComponent<LODGroup>().GetLODs()[0].screenRelativeTransitionHeight;
            // && keeps Lod from running before the LOD handler exists, which would throw inside
            // Find.
            Until(() => Find<LODHandler>() && Lod() == MmoEngine.Get.userSettings.lodScreenHeight);
            MainCanvas.Get.Show(CanvasPanelType.UserSettings);
            Host.Click(Panel<UserSettingsView>(CanvasPanelType.UserSettings).performanceToggle.gameObject);
            // With the slider at half, the distance sent to the server must be 5005, as the
            // assertion after Apply checks.
            Panel<PerformanceSettingTab>(CanvasPanelType.UserSettings).networkDistanceSlider.value = 0.5f;
            Panel<PerformanceSettingTab>(CanvasPanelType.UserSettings).LODSlider.value = 1f;
            ClickChild(CanvasPanelType.UserSettings, "ApplyButton");
            Assert.Equal(5005f, Servers.Game.Received.Last(r => r.OperationCode == (byte)GameOperationCode.SetViewDistance).Parameters[(byte)ParameterCode.ViewDistance]);
            Assert.Equal(MmoEngine.Get.userSettings.lodScreenHeight, Lod());

            // A reply with ReturnCode 1 instead of 0 refuses the request, so the client must stay
            // in the world with its player item kept.
            Servers.Game.Answer((byte)GameOperationCode.EnterWorkshop, request => new OperationResponse { ReturnCode = 1 });
            G.Game.EnterWorkshop(WorkshopStrategyType.Defense);
            Frames(3);
            Assert.Equal(GameState.NebulaGameWorldEntered, State);
            Assert.NotNull(G.PlayerItem);
        }

        [Fact]
        public void AStationLeadsToTheHangarOfThePilotsRaceAndBackAndPlayStartsThereAgain()
        {
            // A Criptizoids pilot, whose world is E1 and whose hangar is CAngar, unlike the B1 and
            // BAngar of the default pilot.
            EnterWorld(false, Race.Criptizoids, Workshop.C_WaveLaser);
            G.Game.EnterWorkshop(WorkshopStrategyType.Defense);
            Until(() => Loaded("CAngar"));
            Assert.Equal(GameState.NebulaGameWorkshopEntered, State);
            Assert.Null(G.PlayerItem);
            Assert.Equal(Race.Criptizoids, GameData.instance.savedPlayer.Race);
            Frames(1);
            // Frames(1) lets the hangar build the ship, which must carry five station modules.
            Assert.Equal(5, Find<HangarShip>().GetComponentsInChildren<StationShipModule>().Length);
            Assert.True(MainCanvas.Get.Exists(CanvasPanelType.PlayerInfo));

            Operations.ExitWorkshop(G.Game);
            // Leaving the hangar returns to the race's world E1, and play counts as started again
            // only once the player component exists.
            Until(() => Loaded("E1") && G.PlayerComponent);
            Assert.Equal(GameState.NebulaGameWorldEntered, State);

            G.Game.EnterWorkshop(WorkshopStrategyType.Defense);
            Until(() => Loaded("CAngar"));
            // Leaving from the hangar and entering again must resume in the hangar, not in the
            // world.
            MmoEngine.Get.ExitMenu();
            Until(() => Loaded(Scenes.SelectCharacter));
            MmoEngine.Get.EnterGame();
            Until(() => Loaded("CAngar") && State == GameState.NebulaGameWorkshopEntered);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void TheCharactersChoiceOfTheSettingsLeavesTheGroupAndTheWorld(bool portrait)
        {
            EnterWorld(portrait);
            // A group update with id g1 puts the client in a group, so leaving must send
            // ExitGroup.
            Servers.SelectCharacter.Push(new EventData { Code = (byte)GameEventCodes.GroupUpdate, Parameters = new ParameterDictionary { { (byte)ParameterKey.GroupID, new Hashtable { { "id", "g1" } } } } });
            Frames(1);
            try
            {
                Host.TapKey(KeyCode.Escape);
                ClickChild(CanvasPanelType.SelectSettings, "CharactersButton");
                var box = Panel<MessageBoxView>(CanvasPanelType.MessageBox);
                Assert.Equal("Leave the world for the character screen?", box.contentText.text);
                Host.Click(box.okButton.gameObject);
                Until(() => Loaded(Scenes.SelectCharacter));
            }
            finally
            {
                // Clears the group info even when a step fails, so a later test does not start
                // inside group g1.
                GameData.instance.group.ParseInfo(new Hashtable());
            }
            Assert.False(MainCanvas.Get.Exists(CanvasPanelType.SelectSettings));
            // GetCharacters requests are skipped because the character screen sends them on load;
            // the last other operation must be ExitGroup.
            Assert.Equal((byte)SelectCharacterOperationCode.ExitGroup, Servers.SelectCharacter.Received.Last(r => r.OperationCode != (byte)SelectCharacterOperationCode.GetCharacters).OperationCode);
            Assert.Equal(GameState.NebulaGameDisconnected, State);
            Assert.Equal(GameType.SelectCharacter, MmoEngine.Get.ActiveGame);
            Assert.Null(G.PlayerItem);
            Assert.False(MainCanvas.Get.Exists(CanvasPanelType.PlayerInfo));
            // After the screen loads, the client must send at least one more request to the
            // select-character server.
            int asked = Servers.SelectCharacter.Received.Count;
            Until(() => Servers.SelectCharacter.Received.Count > asked);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ADestroyedShipRespawnsOrLeavesForTheMenu(bool portrait)
        {
            EnterWorld(portrait);
            Killed();
            Until(() => MainCanvas.Get.Exists(CanvasPanelType.ShipDestroyView));
            // The destroyed ship stays in the scene but is deactivated until the respawn.
            Assert.False(G.PlayerComponent.gameObject.activeSelf);
            ClickChild(CanvasPanelType.ShipDestroyView, "RespawnButton");
            Until(() => G.PlayerComponent.gameObject.activeSelf);
            // Respawn must be the very last operation sent, with no other request after it.
            Assert.Equal((byte)GameOperationCode.Respawn, Servers.Game.Received.Last().OperationCode);
            Assert.True(GameData.instance.respawned);
            Assert.False(MainCanvas.Get.Exists(CanvasPanelType.ShipDestroyView));

            // A second kill leads through OkButton to the character screen instead of a respawn.
            Killed();
            Until(() => MainCanvas.Get.Exists(CanvasPanelType.ShipDestroyView));
            ClickChild(CanvasPanelType.ShipDestroyView, "OkButton");
            Until(() => Loaded(Scenes.SelectCharacter));
            Assert.Equal(GameState.NebulaGameDisconnected, State);
        }

        [Fact]
        public void MusicFollowsTheStateTheRaceAndTheVolumeSetting()
        {
            ToCharacterScreen();
            var audio = Find<AudioControloller>();
            Until(() => audio.menuMusicSource.isPlaying);
            Assert.Equal("MenuNONE", audio.menuMusicSource.clip.name);

            PlayCharacter();
            Assert.False(audio.menuMusicSource.isPlaying);
            // Steps up to 720 frames and stops as soon as the ambient music starts; the assertion
            // after it fails if it never starts.
            for (int i = 0; i < 720 && !audio.musicSource.isPlaying; i++) Host.Frame(Step);
            Assert.Equal("AmbientBorguzands", audio.musicSource.clip.name);

            Host.TapKey(KeyCode.Escape);
            ClickChild(CanvasPanelType.SelectSettings, "OptionsButton");
            var settings = Panel<UserSettingsView>(CanvasPanelType.UserSettings);
            Host.Click(settings.audioToggle.gameObject);
            settings.GetComponentInChildren<AudioSettingTab>().musicVolumeSlider.value = 0.25f;
            settings.GetComponentInChildren<AudioSettingTab>().soundVolumeSlider.value = 0.5f;
            ClickChild(CanvasPanelType.UserSettings, "ApplyButton");
            // The music volume applies to both music sources, and the sound volume applies to the
            // effect source.
            Assert.Equal(0.25f, audio.musicSource.volume);
            Assert.Equal(0.25f, audio.menuMusicSource.volume);
            Assert.Equal(0.5f, audio.effectSource.volume);

            MmoEngine.Get.ExitMenu();
            Until(() => audio.menuMusicSource.isPlaying);
            // After play the menu theme follows the pilot's race instead of MenuNONE.
            Assert.Equal("MenuBorguzands", audio.menuMusicSource.clip.name);
            Assert.False(audio.musicSource.isPlaying);
        }

        [Fact]
        public void ALayoutAndLanguageChangeInTheWorldStartsOverAtTheLoginPanel()
        {
            EnterWorld(portrait: true);
            Host.TapKey(KeyCode.Escape);
            ClickChild(CanvasPanelType.SelectSettings, "OptionsButton");
            var settings = Panel<UserSettingsView>(CanvasPanelType.UserSettings);
            Host.Click(settings.uiToggle.gameObject);
            var ui = settings.GetComponentInChildren<UISettingsTab>();
            // Turns portrait off and picks the second language toggle, so both a layout change and
            // a language change are applied together.
            ui.isPortraitModeToggle.isOn = false;
            ui.languageToggles[1].GetComponent<Toggle>().isOn = true;
            ClickChild(CanvasPanelType.UserSettings, "ApplyButton");
            var box = Panel<MessageBoxView>(CanvasPanelType.MessageBox);
            Assert.Equal("The game restarts to apply the setting. Go on?", box.contentText.text);
            Host.Click(box.okButton.gameObject);

            // The restart goes back to the Map scene, and the wait ends once a LoginView exists.
            Until(() => Application.loadedLevelName == Scenes.Map && Find<LoginView>() != null);
            // Instantiated views carry a "(Clone)" suffix, which is stripped before the name is
            // compared.
            Assert.Equal("LoginView", MainCanvas.Get.GetView(CanvasPanelType.LoginView).name.Replace("(Clone)", ""));
            // The string table is reloaded for the new language, so the lookup for OK now returns
            // this text.
            Assert.Equal("ОК", NRes.Get.strings.Get("OK"));
            Assert.Equal(GameType.Login, MmoEngine.Get.ActiveGame);
            Assert.Equal(GameState.NebulaGameDisconnected, State);
        }
    }
}
