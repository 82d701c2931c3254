/*
 * Validates the typed login locally and only then sends login and password to the login server
 * through LoginGame.Operations, showing any broken rule as a localized message. OnEnable and
 * OnDisable add and remove the handlers for the login reply and the users-online count, so the
 * panel only reacts while it is enabled. Setup clears the texts, wires the three buttons and asks
 * for the online count, which arrives later through Events.UsersOnlineReceived. A failed login
 * reply shows its return code in a localized error text.
 */
using System.Linq;
using Game.Space;
using Nebula.Login;
using Nebula.Mmo.Games;
using Nebula.Mmo.Games.Strategies;
using ServerClientCommon;
using UnityEngine.UI;

namespace Nebula.UI
{
    /// <summary>
    /// The login panel: sends the typed login and password to the login server, shows the error of
    /// a failed reply, opens the register and restore panels, and shows how many users are online.
    /// </summary>
    public class LoginView : BaseView
    {
        public InputField loginInput;
        public InputField passwordInput;
        public Text errorText;
        public Button loginButton;
        public Button registerButton;
        public Button restoreButton;
        public Text usersOnlineText;

        /// <summary>
        /// One shared instance serves both static helpers, so they work without a view instance.
        /// </summary>
        private static readonly LoginTextUtilities sLoginUtils = new LoginTextUtilities();

        /// <summary>The login without the characters a login can't hold.</summary>
        public static string FilterLoginString(string login)
        {
            // A null login counts as empty. The characters that pass IsLoginCharacterValid are
            // kept in their original order.
            return new string((login ?? string.Empty).Where(sLoginUtils.IsLoginCharacterValid).ToArray());
        }

        /// <summary>Checks length and characters; message is the key of the broken rule.</summary>
        public static bool CheckLoginString(string login, out string message)
        {
            // Length is checked before characters, so a login that breaks both rules reports
            // LOGIN_INVALID_LENGTH.
            if (!sLoginUtils.IsLoginLengthValid(login))
            {
                message = "LOGIN_INVALID_LENGTH";
                return false;
            }
            if (!sLoginUtils.IsLoginCharactersValid(login))
            {
                message = "LOGIN_INVALID_CHARACTER";
                return false;
            }
            message = string.Empty;
            return true;
        }

        void OnEnable()
        {
            // Every handler added here is removed in OnDisable, so a hidden panel neither holds
            // the handlers nor writes to its texts.
            UnityEvents.LoginResponse += UnityEvents_LoginResponse;
            Events.UsersOnlineReceived += Events_UsersOnlineReceived;
        }

        void OnDisable()
        {
            UnityEvents.LoginResponse -= UnityEvents_LoginResponse;
            Events.UsersOnlineReceived -= Events_UsersOnlineReceived;
        }

        public override void Setup(object objData)
        {
            base.Setup(objData);
            errorText.text = string.Empty;
            loginButton.SetSingleListener(OnLoginButton);
            registerButton.SetSingleListener(() => Open(CanvasPanelType.RegisterView));
            restoreButton.SetSingleListener(() => Open(CanvasPanelType.RestoreAccauntView));
            usersOnlineText.text = string.Empty;
            // The online text stays empty until the reply reaches Events_UsersOnlineReceived, and
            // that happens only while the panel is enabled.
            LoginGame.Operations.GetUsersOnline();
        }

        void OnLoginButton()
        {
            string message;
            // Only the login is validated locally; the password goes to the server unchecked.
            if (!CheckLoginString(loginInput.text, out message))
            {
                // The message is a resource key that ResourceString turns into display text.
                errorText.text = this.ResourceString(message);
                return;
            }
            errorText.text = string.Empty;
            LoginGame.Operations.Login(loginInput.text, passwordInput.text);
        }

        void Open(CanvasPanelType panel)
        {
            // The login panel is destroyed before the register or restore panel is shown.
            Singleton<MainCanvas>.Get.Destroy(CanvasPanelType.LoginView);
            Singleton<MainCanvas>.Get.Show(panel);
        }

        void Events_UsersOnlineReceived(int count)
        {
            // The USERS_ONLINE resource is a format string that receives the count as argument 0.
            usersOnlineText.text = string.Format(this.ResourceString("USERS_ONLINE"), count);
        }

        void UnityEvents_LoginResponse(LoggedUser user, LoginReturnCode code)
        {
            // An OK reply changes nothing in this view.
            if (code != LoginReturnCode.OK)
            {
                errorText.text = string.Format(this.ResourceString("s_err_unhandled"), code.ToString());
            }
        }
    }
}
