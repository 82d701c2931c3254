using Game.GameLoad;
using Nebula.Keyboard;
using Nebula.UI;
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
        /// loader, the keyboard, the pop-up messages, the analytics and the developer's debug view, kept with it), the audio controller and the main canvas. Each object's fields are set before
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
