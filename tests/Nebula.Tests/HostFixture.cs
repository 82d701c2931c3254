using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using Common;
using ExitGames.Client.Photon;
using Nebula.Example;
using Nebula.Mmo.Games;
using Nebula.Mmo.Items;
using Nebula.UI;
using ServerClientCommon;
using Nebula.Unity;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Nebula.Tests
{
    /// <summary>Each test starts from an empty host, as a fresh start of the program would.</summary>
    public abstract class HostTest : System.IDisposable
    {
        protected const float Step = 0.125f;

        protected HostTest()
        {
            Host.Reset();
            PlayerPrefs.DeleteAll();
            // The scene loader keeps its queue in statics, which a fresh start has empty; a test that ended mid-load would leave it running.
            ((System.Collections.ArrayList)typeof(LoadScenesAlternate).GetField("queuedScenes", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
            typeof(LoadScenesAlternate).GetField("loadingStarted", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        }

        public void Dispose()
        {
            Host.Reset();
            ExitGames.Client.Photon.StandIn.ServerStandIn.StopAll();
        }

        protected static void Frames(int count)
        {
            for (int i = 0; i < count; i++) Host.Frame(Step);
        }

        protected static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

        /// <summary>Runs frames until the condition holds, giving the stand-ins real time to answer (at least 300 frames and 10 s, for a loaded machine).</summary>
        protected static void Until(Func<bool> done)
        {
            var clock = System.Diagnostics.Stopwatch.StartNew();
            for (int i = 0; (i < 300 || clock.Elapsed.TotalSeconds < 10) && !done(); i++)
            {
                Frames(1);
                Thread.Sleep(5);
            }
            Assert.True(done());
        }

        /// <summary>Starts the program as example/ does, in the layout given, and presses Play: the MAP scene connects and shows the login panel.</summary>
        protected static LoginView Play(bool portrait = false)
        {
            PlayerPrefs.SetInt(UserSettings.kIsPortraitMode, portrait ? 1 : 0);
            Servers.Start();
            Web.Start();
            Scenes.Register();
            Host.LoadScene(Scenes.Launcher);
            Frames(2);
            Host.Click(Find<NewsView>().playButton.gameObject);
            Until(() => Application.loadedLevelName == Scenes.Map && Find<LoginView>() != null);
            return Find<LoginView>();
        }

        /// <summary>
        /// From the start to the character screen: "pilot" logs in and the screen lists the
        /// account's one character (of the race and workshop given, id "id-Ara", selected).
        /// </summary>
        protected static void ToCharacterScreen(bool portrait = false, Race race = Race.Borguzands, Workshop workshop = Workshop.B_GroundEngineer)
        {
            LoginView login = Play(portrait);
            Servers.Characters.Add(new Hashtable { { "gameRef", "ref-pilot" }, { "characterId", "id-Ara" }, { "name", "Ara" }, { "race", (byte)race },
                { "workshop", (byte)workshop }, { "exp", 0 }, { "icon", 1 }, { "level", 1 } });
            Servers.SelectCharacter.Answer((byte)SelectCharacterOperationCode.GetCharacters, request =>
            {
                var characters = Servers.Characters.Where(c => (string)c["gameRef"] == (string)request.Parameters[149]).ToArray();
                return Servers.Reply(request, 5, new Hashtable { { "selectedCharacterId", characters.Select(c => c["characterId"]).FirstOrDefault() ?? "" }, { "characters", characters } });
            });
            login.loginInput.text = "pilot";
            login.passwordInput.text = "secret1";
            Host.Click(login.loginButton.gameObject);
            Until(() => MmoEngine.Get.SelectCharacterGame.PlayerCharacters != null && !MainCanvas.Get.mLoadingScene && MainCanvas.Get.Exists(CanvasPanelType.SelectCharacterView));
        }

        /// <summary>Presses Play on the character screen and runs until its world (scene named by the zone) is up with the player's ship and its components.</summary>
        protected static MyItem PlayCharacter()
        {
            Host.Click(MainCanvas.Get.GetView(CanvasPanelType.SelectCharacterView).GetComponentInChildren<SelectCharacterView>().playButton.gameObject);
            Until(() => G.PlayerItem != null && G.PlayerItem.character != null && !MainCanvas.Get.mLoadingScene);
            return G.PlayerItem;
        }

        /// <summary>From the start into the world: the character screen of ToCharacterScreen, then Play.</summary>
        protected static MyItem EnterWorld(bool portrait = false, Race race = Race.Borguzands, Workshop workshop = Workshop.B_GroundEngineer)
        {
            ToCharacterScreen(portrait, race, workshop);
            return PlayCharacter();
        }

        /// <summary>Sets a serialized field as the scene or the editor's inspector does.</summary>
        protected static void Inspect(object component, string field, object value)
        {
            component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, value);
        }
    }
}
