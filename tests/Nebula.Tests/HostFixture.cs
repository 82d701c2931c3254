using System;
using System.Reflection;
using System.Threading;
using Nebula.Example;
using Nebula.UI;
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

        /// <summary>Runs frames until the condition holds, giving the stand-ins real time to answer.</summary>
        protected static void Until(Func<bool> done)
        {
            for (int i = 0; i < 300 && !done(); i++)
            {
                Frames(1);
                Thread.Sleep(5);
            }
            Assert.True(done());
        }

        /// <summary>Starts the program as example/ does, in landscape unless asked for portrait, and presses Play: the MAP scene connects and shows the login panel.</summary>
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

        /// <summary>Sets a serialized field as the scene or the editor's inspector does.</summary>
        protected static void Inspect(object component, string field, object value)
        {
            component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, value);
        }
    }
}
