/*
 * Account recovery form. It validates an email, sends a recovery request with the device language
 * string and shows a wait view. The reply comes through UnityEvents.UserRecoverResponse, which is
 * subscribed only while the view is enabled. On OK, a message box leads back to the login view;
 * errors appear in errorText.
 */
namespace Nebula.UI
{
    using Game.Space;
    using Nebula.Mmo.Games;
    using ServerClientCommon;
    using UnityEngine;
    using UnityEngine.UI;

    public class RestoreAccauntView : BaseView
    {
        public InputField emailInput;
        public Button sendButton;
        public Button closeButton;
        public Text errorText;
        readonly RegexUtilities mRegexUtils = new RegexUtilities();
        /// <summary>
        /// Subscribing on enable and unsubscribing on disable keeps a hidden view from handling
        /// recovery replies.
        /// </summary>
        void OnEnable() { UnityEvents.UserRecoverResponse += UnityEvents_UserRecoverResponse; }
        void OnDisable() { UnityEvents.UserRecoverResponse -= UnityEvents_UserRecoverResponse; }

        public override void Setup(object objData)
        {
            base.Setup(objData);
            ClearError();
            sendButton.SetSingleListener(OnSendRestoreDataButton);
            closeButton.SetSingleListener(OnCloseButton);
        }

        void OnSendRestoreDataButton()
        {
            // Unlike the registration form, the email is not trimmed, so leading or trailing
            // spaces reach the validator and the request as typed.
            if (!mRegexUtils.IsValidEmail(emailInput.text))
            {
                SetError(this.ResourceString("EMAIL_INVALID"));
                return;
            }
            ClearError();
            // SystemInfo.languageString is Unity's name for the device language and is sent along
            // with the email.
            LoginGame.Operations.RecoverUser(emailInput.text, SystemInfo.languageString);
            WaitView.Create(() => { }, 10f, 10f);
        }

        void OnCloseButton()
        {
            Singleton<MainCanvas>.Get.Destroy(CanvasPanelType.RestoreAccauntView);
            Singleton<MainCanvas>.Get.Show(CanvasPanelType.LoginView, null, null);
        }

        void ClearError() { errorText.text = string.Empty; }
        void SetError(string errorString) { errorText.text = errorString; }

        void UnityEvents_UserRecoverResponse(LoginReturnCode code)
        {
            // The wait view created on send is removed before any branch, whether the reply
            // succeeds or fails.
            Singleton<MainCanvas>.Get.Destroy(CanvasPanelType.WaitView);
            if (code == LoginReturnCode.OK)
            {
                MessageBoxView.CreateSimple(string.Empty, this.ResourceString("RECOVER_SUCCESS_MSG"), this.ResourceString("OK"), () =>
                {
                    Singleton<MainCanvas>.Get.Destroy(CanvasPanelType.RestoreAccauntView);
                    Singleton<MainCanvas>.Get.Show(CanvasPanelType.LoginView, null, null);
                });
                return;
            }
            switch (code)
            {
                case LoginReturnCode.ERR_INVALID_EMAIL:
                    SetError(this.ResourceString("EMAIL_INVALID"));
                    break;
                case LoginReturnCode.ERR_EMAIL_USER_NOT_FOUND:
                    SetError(this.ResourceString("EMAIL_USER_NOT_FOUND"));
                    break;
                default:
                    // Codes other than the two handled errors are inserted by enum name into the
                    // s_err_unhandled format string.
                    SetError(string.Format(this.ResourceString("s_err_unhandled"), code.ToString()));
                    break;
            }
        }
    }
}
