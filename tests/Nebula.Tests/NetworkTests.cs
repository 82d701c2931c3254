/*
 * Drives the client's network layer through a hosted game. Each test first starts the map with
 * StartMap. It then either checks the state the engine reached from Servers, or feeds hand-built
 * operation responses and status codes straight into the LoginGame, MasterGame and NebulaGame
 * listeners. Reply and Params turn (code, value) pairs into an OperationResponse, so a test names
 * exactly the parameter codes a handler reads. Listeners are attached before the replies and
 * detached in finally blocks, so a failing call cannot leave them subscribed to the shared events
 * for the tests that follow.
 */
using System.Collections.Generic;
using System.Linq;
using ExitGames.Client.Photon;
using Nebula.Example;
using Nebula.Login;
using Nebula.Mmo.Games;
using Nebula.Mmo.Games.Strategies;
using Nebula.Test;
using ServerClientCommon;
using UnityEngine;
using Xunit;

namespace Nebula.Tests
{
    public class NetworkTests : HostTest
    {
        /// <summary>
        /// Play runs before MmoEngine.Get is read, so the engine returned is the one the started
        /// game set up.
        /// </summary>
        private static MmoEngine StartMap()
        {
            Play();
            return MmoEngine.Get;
        }

        /// <summary>
        /// Builds a response from (code, value) tuples. For example, Reply(op, 0, (127, 42)) gives
        /// a response with ReturnCode 0 whose parameter 127 holds 42.
        /// </summary>
        private static OperationResponse Reply(byte code, short returnCode, params (byte, object)[] parameters)
        {
            return new OperationResponse { OperationCode = code, ReturnCode = returnCode, Parameters = Params(parameters) };
        }

        private static ParameterDictionary Params((byte, object)[] parameters)
        {
            var d = new ParameterDictionary();
            // Pairs are added in the order given, and each test passes every code at most once.
            foreach (var (k, v) in parameters) d.Add(k, v);
            return d;
        }

        [Fact]
        public void MasterListsTheServersAndVersionThenTheLoginServerConnects()
        {
            MmoEngine engine = StartMap();

            // Startup alone connects the master. The master hands over the login address and the
            // compatible version, which must match what Servers announced, and the login
            // connection follows.
            Assert.Equal(GameState.MasterConnected, engine.MasterGame.CurrentStrategy);
            Assert.Equal(Servers.LoginAddress, engine.servers.Get(ServerType.Login).Address);
            Assert.Equal(Servers.Version, engine.compatibleServerVersion.ToString());
            Assert.Equal(GameState.LoginConnected, engine.LoginGame.CurrentStrategy);

            // A server-side drop of the master must switch the master's strategy to disconnected.
            // One frame lets the status change be handled.
            Servers.Master.Drop(StatusCode.DisconnectByServer);
            Frames(1);
            Assert.Equal(GameState.MasterDisconnected, engine.MasterGame.CurrentStrategy);
        }

        [Fact]
        public void LoginReplyRaisesTheLoggedUserAndAnErrorRaisesNothing()
        {
            MmoEngine engine = StartMap();
            var users = new List<(LoggedUser, LoginReturnCode)>();
            System.Action<LoggedUser, LoginReturnCode> listener = (u, c) => users.Add((u, c));
            UnityEvents.LoginResponse += listener;
            try
            {
                // The first reply has return code 0, with LoginReturnCode.OK in 148 and the user's
                // login, game ref, login method and facebook id. The second has return code 1 and
                // no parameters, and Assert.Single below proves it raised nothing.
                engine.LoginGame.OnOperationResponse(Reply((byte)LoginOperationCode.Login, 0,
                    (148, (int)LoginReturnCode.OK), (144, "pilot"), (149, "ref-1"), (135, (byte)Common.LoginMethod.facebook), (19, "fb-7")));
                engine.LoginGame.OnOperationResponse(Reply((byte)LoginOperationCode.Login, 1));
            }
            finally
            {
                UnityEvents.LoginResponse -= listener;
            }
            // The accepted login moves on to the character scene; the loader finishes first.
            Until(() => Application.loadedLevelName == Scenes.SelectCharacter);
            Frames(20);

            // Exactly one entry was recorded. The vkontakte id was never sent, and it comes back
            // as the empty string rather than null.
            var (user, code) = Assert.Single(users);
            Assert.Equal(LoginReturnCode.OK, code);
            Assert.Equal("pilot", user.login);
            Assert.Equal("ref-1", user.gameRef);
            Assert.Equal(Common.LoginMethod.facebook, user.method);
            Assert.Equal("fb-7", user.facebookId);
            Assert.Equal(string.Empty, user.vkontakteId);
        }

        [Fact]
        public void LoginServerRepliesReachTheirEvents()
        {
            MmoEngine engine = StartMap();
            int online = -1;
            var registered = new List<string>();
            LoginReturnCode recovered = LoginReturnCode.OK;
            System.Action<int> onOnline = n => online = n;
            System.Action<LoginReturnCode, string, string> onRegistered = (c, l, r) => registered.Add(c + " " + l + " " + r);
            System.Action<LoginReturnCode> onRecovered = c => recovered = c;
            Events.UsersOnlineReceived += onOnline;
            UnityEvents.UserRegistered += onRegistered;
            UnityEvents.UserRecoverResponse += onRecovered;
            // The DebugView is taken before the replies, so its lines hold what the InvokeMethod
            // handlers write during this test.
            var debug = DebugView.Get;
            try
            {
                // GetUserOnline carries the count in 127, which reaches UsersOnlineReceived as 42.
                engine.LoginGame.OnOperationResponse(Reply((byte)LoginOperationCode.GetUserOnline, 0, (127, 42)));
                engine.LoginGame.OnOperationResponse(Reply((byte)LoginOperationCode.RegisterUser, 0, (148, (int)LoginReturnCode.OK), (144, "new"), (149, "ref-2")));
                // A RegisterUser reply with return code 1 must not reach UserRegistered even
                // though its payload says OK, which keeps registered at one entry.
                engine.LoginGame.OnOperationResponse(Reply((byte)LoginOperationCode.RegisterUser, 1, (148, (int)LoginReturnCode.OK)));
                // RecoverUser passes on the login return code from 148, here an error, even with
                // return code 0.
                engine.LoginGame.OnOperationResponse(Reply((byte)LoginOperationCode.RecoverUser, 0, (148, (int)LoginReturnCode.ERR_EMAIL_USER_NOT_FOUND)));
                // InvokeMethod replies are told apart by the method name in 139, with the result
                // in 146. A credit count of 250 is logged with its amount, and a false result from
                // AddNebulaCredits logs an error line.
                engine.LoginGame.OnOperationResponse(Reply((byte)LoginOperationCode.InvokeMethod, 0, (139, "GetNebulaCredits"), (146, 250)));
                engine.LoginGame.OnOperationResponse(Reply((byte)LoginOperationCode.InvokeMethod, 0, (139, "AddNebulaCredits"), (146, false)));
            }
            finally
            {
                Events.UsersOnlineReceived -= onOnline;
                UnityEvents.UserRegistered -= onRegistered;
                UnityEvents.UserRecoverResponse -= onRecovered;
            }

            Assert.Equal(42, online);
            Assert.Equal(new[] { "OK new ref-2" }, registered);
            Assert.Equal(LoginReturnCode.ERR_EMAIL_USER_NOT_FOUND, recovered);
            Assert.Equal(new[] { "received player nebula credits: 250", "Some error adding nebula credits to user" }, debug.lines);
        }

        [Fact]
        public void StatusChangesSwitchEachGameBetweenItsConnectedAndDisconnectedStates()
        {
            MmoEngine engine = StartMap();
            LoginGame login = engine.LoginGame;

            // The login game goes back to connected after a timeout, so the strategy follows the
            // latest status rather than staying disconnected.
            login.OnStatusChanged(StatusCode.Connect);
            Assert.Equal(GameState.LoginConnected, login.CurrentStrategy);
            login.OnStatusChanged(StatusCode.TimeoutDisconnect);
            Assert.Equal(GameState.LoginDisconnected, login.CurrentStrategy);
            login.OnStatusChanged(StatusCode.Connect);
            Assert.Equal(GameState.LoginConnected, login.CurrentStrategy);

            NetworkGame game = engine.NebulaGame;
            // Each game maps Connect to its own connected state. TimeoutDisconnect,
            // DisconnectByServerLogic and Disconnect each lead to its disconnected state.
            game.OnStatusChanged(StatusCode.Connect);
            Assert.Equal(GameState.NebulaGameConnected, game.CurrentStrategy);
            game.OnStatusChanged(StatusCode.DisconnectByServerLogic);
            Assert.Equal(GameState.NebulaGameDisconnected, game.CurrentStrategy);

            engine.MasterGame.OnStatusChanged(StatusCode.Connect);
            Assert.Equal(GameState.MasterConnected, engine.MasterGame.CurrentStrategy);
            engine.MasterGame.OnStatusChanged(StatusCode.Disconnect);
            Assert.Equal(GameState.MasterDisconnected, engine.MasterGame.CurrentStrategy);
        }
    }
}
