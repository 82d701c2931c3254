/*
 * Account registration form. Setup clears the error text, resets both password indicators and
 * wires the inputs and buttons. The two password fields swap a valid/invalid sprite as the user
 * types. Create-account runs local checks in a fixed order and sends the registration request only
 * when all pass, then shows a wait view. The server's answer arrives through
 * UnityEvents.UserRegistered. Success shows a message box that returns to the login view, and each
 * known error code maps to a localized message.
 */
namespace Nebula.UI
{
    using Game.Space;
    using Nebula.Mmo.Games;
    using ServerClientCommon;
    using UnityEngine;
    using UnityEngine.UI;

    public class RegisterView : BaseView
    {
        public Sprite validPasswordSprite;
        public Sprite invalidPasswordSprite;
        public InputField loginInput;
        public InputField passwordInput;
        public InputField againPasswordInput;
        public Image passwordIndicator;
        public Image againPasswordIndicator;
        public InputField emailInput;
        public Text errorText;
        public Button createAccauntButton;
        public Button closeButton;
        readonly LoginTextUtilities mLoginUtils = new LoginTextUtilities();
        readonly RegexUtilities mRegexUtils = new RegexUtilities();

        void OnEnable()
        {
            // Subscribing here and unsubscribing in OnDisable ties the reply handler to the view's
            // active lifetime, so a hidden view does not react to a registration reply.
            UnityEvents.UserRegistered += UnityEvents_UserRegistered;
        }

        void OnDisable()
        {
            UnityEvents.UserRegistered -= UnityEvents_UserRegistered;
        }

        public override void Setup(object objData)
        {
            base.Setup(objData);
            ClearError();

            // Both indicators start as invalid until the user edits the fields.
            passwordIndicator.overrideSprite = invalidPasswordSprite;
            againPasswordIndicator.overrideSprite = invalidPasswordSprite;
            // The password checks run on every edit of each field's value.
            passwordInput.onValueChange.AddListener(OnPasswordInputChanged);
            againPasswordInput.onValueChange.AddListener(OnAgainPasswordInputChanged);
            createAccauntButton.SetSingleListener(OnCreateAccauntButton);
            closeButton.SetSingleListener(OnCloseButton);
        }

        void OnPasswordInputChanged(string password)
        {
            if (mLoginUtils.IsPasswordCharactersValid(password) && mLoginUtils.IsPasswordLengthValid(password))
                passwordIndicator.overrideSprite = validPasswordSprite;
            else
                passwordIndicator.overrideSprite = invalidPasswordSprite;
        }

        /// <summary>
        /// Valid only if this text passes the same character and length rules and equals the first
        /// field. It is recomputed only when this confirmation field changes.
        /// </summary>
        void OnAgainPasswordInputChanged(string password)
        {
            if (mLoginUtils.IsPasswordCharactersValid(password) && mLoginUtils.IsPasswordLengthValid(password) &&
                passwordInput.text == againPasswordInput.text)
                againPasswordIndicator.overrideSprite = validPasswordSprite;
            else
                againPasswordIndicator.overrideSprite = invalidPasswordSprite;
        }

        /// <summary>
        /// Checks run in order: login length, login characters, password characters, password
        /// length, match, then email. The first failure sets its message and stops, so a short
        /// login with a bad email reports only the login length.
        /// </summary>
        void OnCreateAccauntButton()
        {
            if (!mLoginUtils.IsLoginLengthValid(loginInput.text))
            {
                SetError(this.ResourceString("LOGIN_INVALID_LENGTH"));
                return;
            }

            if (!mLoginUtils.IsLoginCharactersValid(loginInput.text))
            {
                SetError(this.ResourceString("LOGIN_INVALID_CHARACTER"));
                return;
            }

            if (!mLoginUtils.IsPasswordCharactersValid(passwordInput.text))
            {
                SetError(this.ResourceString("PASSWORD_INVALID_CHARACTER"));
                return;
            }

            if (!mLoginUtils.IsPasswordLengthValid(passwordInput.text))
            {
                SetError(this.ResourceString("PASSWORD_LENGTH_SHORT"));
                return;
            }

            if (passwordInput.text != againPasswordInput.text)
            {
                SetError(this.ResourceString("PASSWORDS_DONT_SAME"));
                return;
            }

            // The email is trimmed both here and when sent, so surrounding spaces neither fail
            // validation nor reach the server.
            if (!mRegexUtils.IsValidEmail(emailInput.text.Trim()))
            {
                SetError(this.ResourceString("EMAIL_INVALID"));
                return;
            }

            // The error is cleared only after the request goes out. The wait view stays until the
            // reply handler destroys it.
            LoginGame.Operations.RegisterUser(loginInput.text, passwordInput.text, emailInput.text.Trim(), string.Empty, string.Empty);
            ClearError();
            WaitView.Create(() => { }, 10f, 10f);
        }

        /// <summary>
        /// Closing discards this panel and returns to the login view.
        /// </summary>
        void OnCloseButton()
        {
            Singleton<MainCanvas>.Get.Destroy(CanvasPanelType.RegisterView);
            Singleton<MainCanvas>.Get.Show(CanvasPanelType.LoginView, null, null);
        }

        void ClearError()
        {
            errorText.text = string.Empty;
        }

        void SetError(string errorString)
        {
            errorText.text = errorString;
        }

        /// <summary>
        /// The wait view is removed first for every reply code. OK opens a message box whose button
        /// closes this view and shows login. Other codes reuse the same resource keys as the local
        /// checks, so server-side and client-side failures read alike.
        /// </summary>
        void UnityEvents_UserRegistered(LoginReturnCode code, string login, string gameRef)
        {
            Singleton<MainCanvas>.Get.Destroy(CanvasPanelType.WaitView);
            if (code == LoginReturnCode.OK)
            {
                MessageBoxView.CreateSimple(string.Empty, this.ResourceString("CREATE_ACCAUNT_SUCCESS"), this.ResourceString("OK"), () =>
                {
                    Singleton<MainCanvas>.Get.Destroy(CanvasPanelType.RegisterView);
                    Singleton<MainCanvas>.Get.Show(CanvasPanelType.LoginView, null, null);
                });
                return;
            }
            switch (code)
            {
                case LoginReturnCode.ERR_INVALID_LOGIN_LENGTH:
                    SetError(this.ResourceString("LOGIN_INVALID_LENGTH"));
                    break;
                case LoginReturnCode.ERR_INVALID_PASSWORD_LENGTH:
                    SetError(this.ResourceString("PASSWORD_LENGTH_SHORT"));
                    break;
                case LoginReturnCode.ERR_INVALID_LOGIN_CHAR:
                    SetError(this.ResourceString("LOGIN_INVALID_CHARACTER"));
                    break;
                case LoginReturnCode.ERR_INVALID_PASSWORD_CHAR:
                    SetError(this.ResourceString("PASSWORD_INVALID_CHARACTER"));
                    break;
                case LoginReturnCode.ERR_INVALID_EMAIL:
                    SetError(this.ResourceString("EMAIL_INVALID"));
                    break;
                // Duplicate login data and duplicate email are separate codes with separate
                // messages.
                case LoginReturnCode.ERR_DUPLICATE_USERINFO:
                    SetError(this.ResourceString("LOGIN_ALREADY_EXISTS"));
                    break;
                case LoginReturnCode.ERR_EMAIL_DUPLICATE:
                    SetError(this.ResourceString("MAIL_DUPLICATE_ERR"));
                    break;
                default:
                    // Any code not listed is inserted by its enum name into the s_err_unhandled
                    // format string.
                    SetError(string.Format(this.ResourceString("s_err_unhandled"), code.ToString()));
                    break;
            }
        }
    }
}
