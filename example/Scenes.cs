using Game.GameLoad;
using Nebula.Keyboard;
using Game.Space;
using Nebula.UI;
using Nebula.Unity;
using Nebula.Unity.Angar;
using Nebula.Mmo.Ships;
using UnityEngine;
using UnityEngine.UI;

namespace Nebula.Example
{
    /// <summary>
    /// The host's part of the scenes: each builder creates a scene's root objects as the scene file holds them.
    /// </summary>
    public static class Scenes
    {
        /// <summary>The launcher is the first scene; its name is the host's, the code never loads it by name.</summary>
        public const string Launcher = "Launcher";
        public const string Map = "MAP";
        public const string Loading = "LoadScene";
        public const string SelectCharacter = "select_character";
        public const string Store = "store";

        public static void Register()
        {
            Host.RegisterScene(Launcher, BuildLauncher);
            Host.RegisterScene(Map, BuildMap);
            Host.RegisterScene(Loading, () => { });
            Host.RegisterScene(SelectCharacter, BuildSelectCharacter);
            Host.RegisterScene(Store, BuildStore);
            foreach (string world in Servers.Worlds.Keys)
            {
                Host.RegisterScene(world, BuildWorld);
            }
            Host.RegisterScene("HAngar", () => BuildHangar(false));
            Host.RegisterScene("BAngar", () => BuildHangar(false));
            Host.RegisterScene("CAngar", () => BuildHangar(true));
        }

        /// <summary>
        /// A world scene (named by its zone id) holds the game camera, which the player orbits and
        /// whose far plane follows the camera-distance setting, the space backdrop's camera, the
        /// manager of the explosions of killed objects, the scrolling debris field and the map.
        /// </summary>
        private static void BuildWorld()
        {
            var cameraObject = Inactive("Main Camera", null);
            cameraObject.AddComponent<Camera>();
            cameraObject.AddComponent<Nebula.MouseOrbitRotateZoom>();
            cameraObject.AddComponent<CameraSettingsListener>();
            cameraObject.SetActive(true);
            new GameObject("SpaceScene").AddComponent<SU_SpaceSceneCamera>();
            new GameObject("ExplosionManager").AddComponent<ExplosionManager>();
            var debris = Inactive("Debris", null);
            debris.AddComponent<Nebula.Effects.Debris>().debrisPrefab = UnityEngine.Resources.Load<GameObject>("Prefabs/Models/Debris");
            debris.SetActive(true);
            BuildStarMap();
        }

        /// <summary>
        /// The map a world scene holds: the map camera (the galaxy's, following the point it pans),
        /// the galaxy with a star for each system and the systems one jump away (H1 between B1 and
        /// E1), and the system map (SolarMap marks the world's objects on it).
        /// </summary>
        private static void BuildStarMap()
        {
            var map = Inactive("Map", null);
            var solarMap = map.AddComponent<SolarMap>();
            var mover = Inactive("Mover", map);
            var cameraObject = Inactive("MapCamera", map);
            cameraObject.transform.position = new Vector3(0f, 0f, -5f);
            solarMap.mapCamera = cameraObject.AddComponent<Camera>();
            solarMap.mapCamera.enabled = false;
            cameraObject.AddComponent<GlobalMapCamera>().mover = mover.transform;
            solarMap.galaxy = Inactive("Galaxy", map);
            Star(solarMap.galaxy, "H1", new Vector3(0f, 2f, 0f), "B1", "E1");
            Star(solarMap.galaxy, "B1", new Vector3(-3f, -1f, 0f), "H1");
            Star(solarMap.galaxy, "E1", new Vector3(3f, -1f, 0f), "H1");
            solarMap.system = Inactive("System", map);
            mover.SetActive(true);
            cameraObject.SetActive(true);
            map.SetActive(true);
        }

        private static void Star(GameObject galaxy, string world, Vector3 position, params string[] nearby)
        {
            var star = Inactive(world, galaxy);
            star.transform.position = position;
            star.AddComponent<SphereCollider>();
            var view = star.AddComponent<StarSystemView>();
            view.world = world;
            view.nearby = nearby;
            star.SetActive(true);
        }

        /// <summary>
        /// A hangar holds the player's ship (rebuilt from the ship model) and the camera that looks
        /// at it; the Criptizoid hangar also has the doors the ship enters through.
        /// </summary>
        private static void BuildHangar(bool doors)
        {
            var ship = Inactive("Ship", null);
            ship.AddComponent<HangarShip>();
            var cameraObject = Inactive("Camera", null);
            cameraObject.transform.position = new Vector3(0f, 3f, -10f);
            cameraObject.AddComponent<Camera>();
            var camera = cameraObject.AddComponent<HangarCamera>();
            camera.target = ship.transform;
            if (doors)
            {
                var angar = Inactive("CriptAngar", null).AddComponent<CriptAngar>();
                angar.angarCamera = camera;
                ship.AddComponent<Animator>();
                angar.ship = ship.AddComponent<CriptAngarShip>();
                angar.doors = new[] { Door(angar, true), Door(angar, false) };
                Activate(angar.gameObject);
            }
            cameraObject.SetActive(true);
            ship.SetActive(true);
        }

        private static CriptAngarDoor Door(CriptAngar angar, bool left)
        {
            var door = Inactive(left ? "LeftDoor" : "RightDoor", angar.gameObject);
            door.AddComponent<Animator>();
            var component = door.AddComponent<CriptAngarDoor>();
            component.isLeft = left;
            return component;
        }

        /// <summary>The launcher scene holds the resource hub, the launcher with its loading circle and layout selector, and the exit window.</summary>
        private static void BuildLauncher()
        {
            new GameObject("NRes").AddComponent<NRes>();
            var launcher = new GameObject("Launcher").AddComponent<Launcher>();
            launcher.loadingCircle = new GameObject("LoadingCircle");
            launcher.loadingCircle.transform.SetParent(launcher.transform, false);
            launcher.loadingCircle.SetActive(false);
            launcher.selectUIModePrefab = UnityEngine.Resources.Load<GameObject>("Prefabs/UI/SelectUIMode");
            new GameObject("ExitWindow").AddComponent<ExitWindow>().mWindow = UnityEngine.Resources.Load<GameObject>("Prefabs/UI/ExitWindowPopup");
        }

        /// <summary>
        /// The MAP scene holds the engine (pointed at the master server stand-in, with the scene
        /// loader, the keyboard, the pop-up messages, the analytics and the developer's debug view, kept with it), the audio controller, the menu's drifting ship and the main canvas. Each object's fields are set before
        /// it wakes, as a scene file sets them.
        /// </summary>
        private static void BuildMap()
        {
            var engineObject = Inactive("MmoEngine", null);
            engineObject.AddComponent<MmoEngine>().masterServerAddress = Servers.MasterAddress;
            engineObject.AddComponent<LoadScenesAlternate>();
            engineObject.AddComponent<KeyboardManager>();
            engineObject.AddComponent<NotificationMessageHandler>().viewPrefab = UnityEngine.Resources.Load<GameObject>("Prefabs/UI/NotificationMessage");
            Inactive("DebugView", engineObject).AddComponent<Nebula.Test.DebugView>();
            engineObject.AddComponent<UnityAnalyticsIntegration>();
            Activate(engineObject);

            var audioObject = Inactive("Audio", null);
            var audio = audioObject.AddComponent<AudioControloller>();
            audio.musicSource = Inactive("Music", audioObject).AddComponent<AudioSource>();
            audio.menuMusicSource = Inactive("MenuMusic", audioObject).AddComponent<AudioSource>();
            audio.uiSource = Inactive("UI", audioObject).AddComponent<AudioSource>();
            Activate(audioObject);
            var loginShip = Inactive("LoginShip", null);
            loginShip.AddComponent<Rigidbody>();
            loginShip.AddComponent<LoginShipBot>();
            loginShip.SetActive(true);
            BuildMainCanvas();
        }

        /// <summary>The main canvas with the children its fields name, as the MAP and store scenes hold it.</summary>
        private static void BuildMainCanvas()
        {
            var canvasObject = Inactive("MainCanvas", null);
            canvasObject.AddComponent<Canvas>();
            var canvas = canvasObject.AddComponent<MainCanvas>();
            Inactive("ObjectScreenPanel", canvasObject);
            canvas.mAdditionalCanvasView = Inactive("AdditionalCanvas", canvasObject);
            canvas.actionProgressLayout = Inactive("ActionProgressLayout", canvasObject);
            canvas.actionProgressLayout.AddComponent<ActionProgressLayout>();
            canvas.versionText = Inactive("Version", canvasObject).AddComponent<Text>();
            canvas.rttViewer = Inactive("RttViewer", canvasObject).AddComponent<RttViewer>();
            Activate(canvasObject);
        }

        /// <summary>The character screen's scene holds its logic, the ship shown beside the list and the game-time panel (store and play buttons).</summary>
        private static void BuildSelectCharacter()
        {
            new GameObject("SelectCharacterLevelLogic").AddComponent<SelectCharacterLevelLogic>();
            new GameObject("Ship").AddComponent<SelectCharacterShip>();
            UnityEngine.Object.Instantiate(UnityEngine.Resources.Load<GameObject>("Prefabs/UI/GameTimeView")).name = "GameTimeView";
        }

        /// <summary>The store scene holds a main canvas of its own (the old one is destroyed before the load) and the store canvas, which opens its panels.</summary>
        private static void BuildStore()
        {
            BuildMainCanvas();
            new GameObject("StoreCanvas").AddComponent<Canvas>().gameObject.AddComponent<StoreCanvas>();
        }

        private static GameObject Inactive(string name, GameObject parent)
        {
            var go = new GameObject(name);
            go.SetActive(false);
            if (parent != null)
            {
                go.transform.SetParent(parent.transform, false);
            }
            return go;
        }

        private static void Activate(GameObject root)
        {
            foreach (Transform child in root.transform)
            {
                child.gameObject.SetActive(true);
            }
            root.SetActive(true);
        }
    }
}
