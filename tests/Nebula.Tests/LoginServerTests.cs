/*
 * Checks the login panel's traffic with the login server. Sent filters the requests the server has
 * received by operation code, and Answer sets how the server replies to one code. After a login,
 * the debug view's credit buttons send requests, and their outcomes appear as DebugView lines that
 * are also drawn as labels.
 */
using System.Linq;
using ExitGames.Client.Photon;
using Nebula.Example;
using Nebula.Mmo.Games;
using Nebula.Test;
using Nebula.UI;
using UnityEngine;
using Xunit;

namespace Nebula.Tests
{
    public class LoginServerTests : HostTest
    {
        /// <summary>
        /// Compares against the byte form of the operation code, because the requests carry the
        /// code as a byte.
        /// </summary>
        private static OperationRequest[] Sent(LoginOperationCode code) => Servers.Login.Received.Where(r => r.OperationCode == (byte)code).ToArray();

        [Fact]
        public void TheLoginPanelAsksHowManyUsersAreOnlineAndShowsIt()
        {
            LoginView login = Play();
            Until(() => login.usersOnlineText.text == "Online: 1");
            Assert.Single(Sent(LoginOperationCode.GetUserOnline));
        }

        [Fact]
        public void TheDebugViewCallsTheCreditMethodsForTheLoggedUserAndShowsTheServersAnswers()
        {
            LoginView login = Play();
            // The login reply carries the login name under 144 and the reference id under 149;
            // that id keys the credits set on the web backend below.
            Servers.Login.Answer((byte)LoginOperationCode.Login, r => new OperationResponse { Parameters = new ParameterDictionary { { 148, 0 }, { 144, "pilot" }, { 149, "ref-pilot" }, { 135, (byte)0 } } });
            login.loginInput.text = "pilot";
            login.passwordInput.text = "secret1";
            Host.Click(login.loginButton.gameObject);
            Until(() => Application.loadedLevelName == Scenes.SelectCharacter);
            Web.Backend.Credits["ref-pilot"] = "250";
            try
            {
                Assert.True(Host.PressButton("GetNebulaCredits"));
                Until(() => DebugView.Get.lines.Count == 1);
                Assert.Equal("received player nebula credits: 250", DebugView.Get.lines[0]);
                Frames(1);
                Assert.Contains(Host.Drawn, c => c.kind == "Label" && c.text == DebugView.Get.lines[0]);

                // With no InvokeMethod answer set yet, adding credits ends in the error line. The
                // request still went out with the reference id and 100 under 216.
                Host.PressButton("AddNebulaCredits");
                Until(() => DebugView.Get.lines.Count == 2);
                Assert.Equal("Some error adding nebula credits to user", DebugView.Get.lines[1]);
                Assert.Equal(new object[] { "ref-pilot", 100 }, (object[])Sent(LoginOperationCode.InvokeMethod).Last().Parameters[216]);

                // This reply echoes the request's parameter 139 and sets 146 to true, which turns
                // the next add into a success.
                Servers.Login.Answer((byte)LoginOperationCode.InvokeMethod, r => new OperationResponse { Parameters = new ParameterDictionary { { 139, r.Parameters[139] }, { 146, true } } });
                Host.PressButton("AddNebulaCredits");
                Until(() => DebugView.Get.lines.Count == 3);
                Assert.Equal("Credits added successfully", DebugView.Get.lines[2]);
            }
            finally
            {
                // The credits entry lives in the shared Web.Backend, so it is removed even when an
                // assertion fails.
                Web.Backend.Credits.TryRemove("ref-pilot", out _);
            }
        }
    }
}
