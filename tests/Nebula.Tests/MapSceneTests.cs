/*
 * Follows the flow after Play leaves the launcher: the login panel with its server requests and
 * replies, registration and account recovery, and the MainCanvas panels such as wait, splitter,
 * settings and message box. Servers.Login.Answer builds the login server's replies from each
 * request, and Sent reads back which requests arrived. A test can therefore check both what the
 * client sends and how it shows the answer. Panels are looked up by CanvasPanelType through Panel.
 * Many checks wait a few frames first so that replies and panel changes have taken effect.
 */
using System.Linq;
using Common;
using ExitGames.Client.Photon;
using Nebula.Client;
using Nebula.Example;
using Nebula.Mmo.Games;
using Nebula.UI;
using Nebula.Unity;
using ServerClientCommon;
using UnityEngine;
using UnityEngine.UI;
using WebBackend;
using Xunit;

namespace Nebula.Tests
{
    public class MapSceneTests : HostTest
    {
        [Fact]
        public void PlayLeadsToTheLoginPanelWithTheServerVersion()
        {
            LoginView login = Play();
            Assert.Equal(GameState.LoginConnected, MmoEngine.Get.LoginGame.CurrentStrategy);
            Assert.Equal("v" + Servers.Version, Find<MainCanvas>().versionText.text);
            // A disconnect from the server side removes the login panel within two frames.
            Servers.Login.Drop(StatusCode.DisconnectByServer);
            Frames(2);
            Assert.Null(Find<LoginView>());
        }
    
        private static void Type(InputField field, string text)
        {
            // Sets the text directly, without simulating key presses.
            field.text = text;
        }

        private static OperationRequest[] Sent(LoginOperationCode code) => Servers.Login.Received.Where(r => r.OperationCode == (byte)code).ToArray();

        [Fact]
        public void LoginSendsTheTypedUserAndASuccessMovesOnToTheCharacterServer()
        {
            LoginView login = Play();
            short returnCode = 0;
            // returnCode stays 0, so parameter 148 depends only on whether the password sent under
            // 145 is the expected one. The reply echoes 144 and sets 149 to the login name
            // prefixed with ref-.
            Servers.Login.Answer((byte)LoginOperationCode.Login, request => new OperationResponse
            {
                ReturnCode = returnCode,
                Parameters = new ParameterDictionary { { 148, (int)(returnCode == 0 && (string)request.Parameters[145] == "secret1" ? LoginReturnCode.OK : LoginReturnCode.ERR_INVALID_PASSWORD_CHAR) },
                    { 144, request.Parameters[144] }, { 149, "ref-" + request.Parameters[144] }, { 135, (byte)0 } }
            });

            Type(login.loginInput, "pilot");
            Type(login.passwordInput, "wrong!!");
            Host.Click(login.loginButton.gameObject);
            Frames(3);
            // The rejected login keeps the panel and its fields, so only the password is retyped
            // before the second try.
            Assert.Equal("Error: ERR_INVALID_PASSWORD_CHAR", login.errorText.text);
            Assert.NotNull(Find<LoginView>());

            Type(login.passwordInput, "secret1");
            Host.Click(login.loginButton.gameObject);
            Until(() => Application.loadedLevelName == Scenes.SelectCharacter);
            // Success loads the character selection scene, and the client then asks that server
            // for the characters.
            Until(() => Servers.SelectCharacter.Received.Any(r => r.OperationCode == (byte)Common.SelectCharacterOperationCode.GetCharacters));

            // Both attempts were sent with the typed name. The reference id from the reply is
            // stored and passed on to the character server under 149.
            Assert.Equal(new[] { "pilot", "pilot" }, Sent(LoginOperationCode.Login).Select(r => (string)r.Parameters[144]));
            Assert.Equal("ref-pilot", MmoEngine.Get.LoginGame.GameRefId);
            Assert.Equal(GameState.SelectCharacterConnected, MmoEngine.Get.SelectCharacterGame.CurrentStrategy);
            Assert.Equal("ref-pilot", Servers.SelectCharacter.Received.First().Parameters[149]);
            Frames(20);
        }
    
        /// <summary>
        /// Returns null when no panel of that type exists, instead of throwing.
        /// </summary>
        private static T Panel<T>(CanvasPanelType type) where T : Component => MainCanvas.Get.GetView(type)?.GetComponentInChildren<T>();

        /// <summary>From the login panel: opens the register panel, fills it in for the login and e-mail and sends it.</summary>
        private static RegisterView Register(LoginView login, string name, string email)
        {
            Host.Click(login.registerButton.gameObject);
            Frames(1);
            var view = Panel<RegisterView>(CanvasPanelType.RegisterView);
            Type(view.loginInput, name);
            Type(view.passwordInput, "secret1");
            Type(view.againPasswordInput, "secret1");
            Type(view.emailInput, email);
            Host.Click(view.createAccauntButton.gameObject);
            // The frames give the server's reply time to arrive; the caller then reads the view's
            // error text or the message box.
            Frames(3);
            return view;
        }

        [Fact]
        public void RegisteringChecksEachFieldThenCreatesTheLoginOnceAndReturnsToLogin()
        {
            Host.Click(Play().registerButton.gameObject);
            Frames(1);
            var view = Panel<RegisterView>(CanvasPanelType.RegisterView);
            // Opening the register panel removes the login panel.
            Assert.Null(Find<LoginView>());

            // Each row breaks one rule while the other fields stay valid. Its error text must
            // equal the string for the key in the last column.
            var cases = new[]
            {
                ("abc", "secret1", "secret1", "a@b.cd", "LOGIN_INVALID_LENGTH"),
                ("pilot-1", "secret1", "secret1", "a@b.cd", "LOGIN_INVALID_CHARACTER"),
                ("pilot", "sec ret1", "sec ret1", "a@b.cd", "PASSWORD_INVALID_CHARACTER"),
                ("pilot", "sec", "sec", "a@b.cd", "PASSWORD_LENGTH_SHORT"),
                ("pilot", "secret1", "secret2", "a@b.cd", "PASSWORDS_DONT_SAME"),
                ("pilot", "secret1", "secret1", "a@b", "EMAIL_INVALID"),
            };
            foreach (var (login, password, again, email, key) in cases)
            {
                Type(view.loginInput, login);
                Type(view.passwordInput, password);
                Type(view.againPasswordInput, again);
                Type(view.emailInput, email);
                // No frames pass before the check, because these errors come from the client
                // before anything is sent, as the Empty check after the loop confirms.
                Host.Click(view.createAccauntButton.gameObject);
                Assert.Equal(NRes.Get.strings.Get(key), view.errorText.text);
            }
            Assert.Empty(Sent(LoginOperationCode.RegisterUser));

            // Fields keep their values between rows, and the last row left only the e-mail wrong,
            // so fixing it alone gives a valid form. The spaces around the e-mail are trimmed
            // before sending, as parameter 147 shows.
            Type(view.emailInput, " a@b.cd ");
            Host.Click(view.createAccauntButton.gameObject);
            Frames(3);
            Assert.Equal("a@b.cd", Sent(LoginOperationCode.RegisterUser).Single().Parameters[147]);
            var box = Panel<MessageBoxView>(CanvasPanelType.MessageBox);
            Assert.Equal("Your account is created", box.contentText.text);
            Host.Click(box.okButton.gameObject);
            Frames(1);
            Assert.False(MainCanvas.Get.Exists(CanvasPanelType.RegisterView));

            // Registering the same login again is refused and leaves no wait panel behind. A new
            // login with the taken e-mail is then refused for the e-mail.
            view = Register(Find<LoginView>(), "pilot", "other@b.cd");
            Assert.Equal(NRes.Get.strings.Get("LOGIN_ALREADY_EXISTS"), view.errorText.text);
            Assert.False(MainCanvas.Get.Exists(CanvasPanelType.WaitView));
            Type(view.loginInput, "another");
            Type(view.emailInput, "a@b.cd");
            Host.Click(view.createAccauntButton.gameObject);
            Frames(3);
            Assert.Equal(NRes.Get.strings.Get("MAIL_DUPLICATE_ERR"), view.errorText.text);
        }

        [Fact]
        public void RecoveringChecksTheEmailAndIsDoneOnlyForARegisteredOne()
        {
            Host.Click(Play().restoreButton.gameObject);
            var view = Panel<RestoreAccauntView>(CanvasPanelType.RestoreAccauntView);
            // An e-mail without an at sign is rejected on the client, so no recover request is
            // sent.
            Type(view.emailInput, "nobody");
            Host.Click(view.sendButton.gameObject);
            Assert.Equal("The e-mail is not valid", view.errorText.text);
            Assert.Empty(Sent(LoginOperationCode.RecoverUser));

            // A well-formed e-mail is sent, and the server replies that no account uses it.
            Type(view.emailInput, "pilot@mail.example");
            Host.Click(view.sendButton.gameObject);
            Frames(3);
            Assert.Equal("No account has this e-mail", view.errorText.text);
            Host.Click(view.closeButton.gameObject);
            Frames(1);

            // Registering that e-mail first makes the same recovery succeed.
            Register(Find<LoginView>(), "pilot", "pilot@mail.example");
            Host.Click(Panel<MessageBoxView>(CanvasPanelType.MessageBox).okButton.gameObject);
            Frames(1);
            Host.Click(Find<LoginView>().restoreButton.gameObject);
            view = Panel<RestoreAccauntView>(CanvasPanelType.RestoreAccauntView);
            Type(view.emailInput, "pilot@mail.example");
            Host.Click(view.sendButton.gameObject);
            Frames(3);
            var box = Panel<MessageBoxView>(CanvasPanelType.MessageBox);
            Assert.Equal("The account data is sent to your e-mail", box.contentText.text);
            Host.Click(box.okButton.gameObject);
            Frames(1);
            Assert.NotNull(Find<LoginView>());
        }

        [Fact]
        public void FirstRunPanelShowsOnceAndCloses()
        {
            Play();
            // The first-run flag is set when the test starts. Running the check shows the panel
            // and clears the flag, so a second run shows nothing.
            Assert.True(UserSettings.instance.isFirstRun);
            MainCanvas.Get.StartCoroutine(FirstRun.CheckIfIsFirstRunRequest());
            Until(() => MainCanvas.Get.Exists(CanvasPanelType.FirstRun));
            Assert.False(UserSettings.instance.isFirstRun);

            Host.Click(MainCanvas.Get.GetView(CanvasPanelType.FirstRun).transform.Find("CloseButton").gameObject);
            Frames(1);
            Assert.False(MainCanvas.Get.Exists(CanvasPanelType.FirstRun));

            // With the flag cleared, the coroutine shows no panel even after thirty frames.
            MainCanvas.Get.StartCoroutine(FirstRun.CheckIfIsFirstRunRequest());
            Frames(30);
            Assert.False(MainCanvas.Get.Exists(CanvasPanelType.FirstRun));
        }

        [Fact]
        public void WaitViewRunsItsActionThenRemovesItselfAndTheSplitterKeepsItsRange()
        {
            Play();
            int called = 0;
            // The action runs between the seventh and the ninth frame. The panel stays after that
            // until the later frames remove it.
            WaitView.Create(() => called++, 1f, 2f);
            Frames(7);
            Assert.Equal(0, called);
            Frames(2);
            Assert.Equal(1, called);
            Assert.True(MainCanvas.Get.Exists(CanvasPanelType.WaitView));
            Frames(8);
            Assert.False(MainCanvas.Get.Exists(CanvasPanelType.WaitView));

            int chosen = -1;
            // The splitter covers 2 to 9 and starts at the upper end. Slider values outside that
            // range show the nearest end, so 20 shows 9 and 0 shows 2.
            SplitterView.Create(2, 9, n => chosen = n);
            var splitter = Panel<SplitterView>(CanvasPanelType.SplitterView);
            Assert.Equal("9", splitter.currentCountText.text);
            splitter.slider.value = 20;
            Assert.Equal("9", splitter.currentCountText.text);
            splitter.slider.value = 0;
            Assert.Equal("2", splitter.currentCountText.text);
            // Select passes the shown count to the callback and closes the panel.
            Host.Click(splitter.selectButton.gameObject);
            Frames(1);
            Assert.Equal(2, chosen);
            Assert.False(MainCanvas.Get.Exists(CanvasPanelType.SplitterView));
        }
    
        /// <summary>
        /// Clicks the child at the given path under the view; a wrong path throws
        /// NullReferenceException.
        /// </summary>
        private static void ClickChild(Component view, string path) => Host.Click(view.transform.Find(path).gameObject);

        [Fact]
        public void SettingsDialogAppliesAndRevertsEachTab()
        {
            Play();
            MainCanvas.Get.Show(CanvasPanelType.UserSettings);
            var view = Panel<UserSettingsView>(CanvasPanelType.UserSettings);
            // Changes raised through the static SettingChanged event are collected by key. The
            // handler is removed in finally so that it does not outlive this test.
            var changed = new System.Collections.Generic.Dictionary<string, float>();
            System.Action<string, float> onChanged = (key, value) => changed[key] = value;
            Events.SettingChanged += onChanged;
            try
            {
                Host.Click(view.performanceToggle.gameObject);
                var performance = view.GetComponentInChildren<PerformanceSettingTab>();
                Assert.True(performance.gameObject.activeSelf);
                // Slider positions are not always stored as they are. Apply stores 0.5 as 5005 for
                // the network distance and 0 as 1000 for the camera distance, while particles and
                // LOD keep the slider value.
                performance.networkDistanceSlider.value = 0.5f;
                performance.cameraDistanceSlider.value = 0f;
                performance.particlesEnabledSlider.value = 1f;
                performance.LODSlider.value = 0.25f;
                ClickChild(view, "ApplyButton");
                Assert.Equal(5005f, PlayerPrefs.GetFloat(UserSettings.kNetworkDistance));
                Assert.Equal(1000f, PlayerPrefs.GetFloat(UserSettings.kCameraDistance));
                Assert.Equal(1f, PlayerPrefs.GetFloat(UserSettings.kParticlesEnabled));
                Assert.Equal(0.25f, PlayerPrefs.GetFloat(UserSettings.kLODDistance));
                // Apply also raises SettingChanged with the stored value rather than the slider
                // position.
                Assert.Equal(5005f, changed[UserSettings.kNetworkDistance]);

                performance.networkDistanceSlider.value = 1f;
                // Revert is checked against a slider change that was never applied. Afterwards the
                // slider still reads 1 and the stored distance is 10000 rather than the applied
                // 5005.
                ClickChild(view, "RevertButton");
                Assert.Equal(1f, performance.networkDistanceSlider.value);
                Assert.Equal(10000f, PlayerPrefs.GetFloat(UserSettings.kNetworkDistance));

                // Switching to the game tab deactivates the performance tab, and a pie menu toggle
                // that is off is stored as 0.
                Host.Click(view.gameToggle.gameObject);
                Assert.False(performance.gameObject.activeSelf);
                var game = view.GetComponentInChildren<GameTab>();
                game.piemenuEnabledToggle.isOn = false;
                ClickChild(view, "ApplyButton");
                Assert.Equal(0, PlayerPrefs.GetInt(UserSettings.kPieMenuEnabled));
            }
            finally
            {
                Events.SettingChanged -= onChanged;
            }
        }

        [Fact]
        public void PanelsAreOnePerTypeAndEscapeGoesToTheTopModalPanel()
        {
            Play();
            // A second message box reuses the existing panel object and replaces its text, so
            // there is one panel per type.
            MessageBoxView.CreateSimple("A", "first", "OK", null);
            GameObject box = MainCanvas.Get.GetView(CanvasPanelType.MessageBox);
            MessageBoxView.CreateSimple("B", "second", "OK", null);
            Assert.Same(box, MainCanvas.Get.GetView(CanvasPanelType.MessageBox));
            Assert.Equal("second", box.GetComponent<MessageBoxView>().contentText.text);
            // Destroy makes Exists false at once, but the object itself is gone only after a
            // frame, because Unity destroys objects after the current update.
            MainCanvas.Get.Destroy(CanvasPanelType.MessageBox);
            Assert.False(MainCanvas.Get.Exists(CanvasPanelType.MessageBox));
            Frames(1);
            Assert.Null(Find<MessageBoxView>());

            // The keys reach the menus' key map in the MAP scene, beside the exit prompt's double Escape.
            MainCanvas.Get.Show(CanvasPanelType.UserSettings);
            SplitterView.Create(1, 5, n => { });
            // M and Escape are tapped with a splitter above the settings panel. Escape closes only
            // the splitter, the top panel, and also brings up the exit prompt.
            Host.TapKey(KeyCode.M);
            Host.TapKey(KeyCode.Escape);
            Assert.False(MainCanvas.Get.Exists(CanvasPanelType.SplitterView));
            Assert.True(MainCanvas.Get.Exists(CanvasPanelType.UserSettings));
            Assert.NotNull(Find<ExitWindowPopup>());
            // Once the prompt has expired, Escape closes the settings panel and no map is left
            // open. The Escape right after it then quits.
            Frames(26);
            Host.TapKey(KeyCode.Escape);
            Assert.False(MainCanvas.Get.Exists(CanvasPanelType.UserSettings));
            Assert.False(MapController.MapExist());
            Host.TapKey(KeyCode.Escape);
            Assert.True(Host.QuitRequested);
        }
    }
}
