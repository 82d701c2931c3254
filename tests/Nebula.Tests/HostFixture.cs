using System.Reflection;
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

        /// <summary>Sets a serialized field as the scene or the editor's inspector does.</summary>
        protected static void Inspect(object component, string field, object value)
        {
            component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, value);
        }
    }
}
