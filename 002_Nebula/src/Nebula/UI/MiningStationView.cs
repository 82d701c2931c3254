/*
 * Fills a modal panel with one mining station's details. Setup takes the station item, blanks the
 * widgets and asks the server for the station's info. The reply arrives later through
 * UnityEvents.MiningStationInfoReceived and fills in health, element, collected count and
 * progress. The panel also wires a "collect all" button that sends a collect request and closes
 * the panel. Event registration is guarded by mEventRegistered, because both Setup and OnEnable
 * may subscribe and the handler must be attached only once.
 */
using UnityEngine.UI;
using UnityEngine;
using Nebula.Mmo.Games;
using Nebula.Keyboard;
using Nebula.Mmo.Items.Components;
using Game.Space;

namespace Nebula.UI
{
    public class MiningStationView : BaseView, IModalView
    {
        public Text hpText;
        public Text elementNameText;
        public Image elementImage;
        public Text collectedText;
        public Image warnOutProgressImage;
        public Text warnOutProgressText;
        public Button collectAllButton;
        public Button closeButton;

        /// <summary>
        /// Tracks whether the MiningStationInfoReceived handler is attached, so that Setup and
        /// OnEnable do not both subscribe it.
        /// </summary>
        private bool mEventRegistered;
        private Nebula.Mmo.Items.Item mItem;

        public override void Setup(object objData)
        {
            // Any objData that is not an Item leaves mItem null; the view is then cleared and no
            // request is sent.
            mItem = objData as Mmo.Items.Item;

            if (mItem != null)
            {
                RegisterForEvent();
            }

            // The view is cleared before the request goes out, so stale values from an earlier
            // station are not shown while the reply is pending.
            ClearView();

            if (mItem != null)
            {
                NetworkGame.Instance().GetMiningStationInfo(mItem.id, mItem.type);
            }

            // Listeners are removed before one is added, so repeated Setup calls do not stack
            // close handlers.
            closeButton.onClick.RemoveAllListeners();
            closeButton.onClick.AddListener(OnCloseButton);
        }

        private void OnCloseButton()
        {
            MainCanvas.Get.Destroy(CanvasPanelType.MiningStationView);
        }

        private void ClearView()
        {
            hpText.text = string.Empty;
            elementNameText.text = string.Empty;
            elementImage.overrideSprite = NRes.Get.sprites.TransparentSprite();
            collectedText.text = string.Empty;
            warnOutProgressImage.fillAmount = 0f;
            warnOutProgressText.text = string.Empty;
            // The collect button stays hidden until a matching reply has arrived.
            collectAllButton.DeactivateSelf();
        }

        void OnEnable()
        {
            RegisterForEvent();
        }

        void OnDisable()
        {
            UnregisterEvent();
        }

        private void RegisterForEvent()
        {
            if (!mEventRegistered)
            {
                UnityEvents.MiningStationInfoReceived += UnityEvents_MiningStationInfoReceived;
                mEventRegistered = true;
            }
        }

        private void UnregisterEvent()
        {
            if (mEventRegistered)
            {
                UnityEvents.MiningStationInfoReceived -= UnityEvents_MiningStationInfoReceived;
                mEventRegistered = false;
            }
        }

        private void UnityEvents_MiningStationInfoReceived(Nebula.Client.MiningStationInfo miningStationInfo)
        {
            // A reply for any other item id, or one that arrives with no item set, blanks the
            // whole view instead of filling it.
            if (CheckMiningIdentity(miningStationInfo))
            {
                MmoDamagableComponent damagable = mItem.GetMmoComponent<MmoDamagableComponent>();

                if (damagable != null)
                {
                    hpText.text = string.Format("{0} / {1}", damagable.health, damagable.maxHealth);
                }
                else
                {
                    hpText.text = string.Empty;
                }

                Client.Res.NebulaElementData elementData = null;

                if (NRes.Get.raw.nebulaElements.TryGetData(miningStationInfo.nebulaElementID, out elementData))
                {
                    elementNameText.text = this.ResourceString(elementData.name);
                    elementImage.overrideSprite = NRes.Get.sprites.GetNebulaElementIcon(miningStationInfo.nebulaElementID);
                }
                else
                {
                    elementNameText.text = string.Empty;
                    elementImage.overrideSprite = NRes.Get.sprites.MissedSprite();
                }

                // warnPercent is treated as a 0–1 fraction: 0.37 gives a 37% fill and the text
                // "37". The int cast truncates, so 0.999 shows "99".
                collectedText.text = string.Format("{0} / {1}", miningStationInfo.currentCount, miningStationInfo.maxCount);
                warnOutProgressImage.fillAmount = miningStationInfo.warnPercent;
                warnOutProgressText.text = ((int)(miningStationInfo.warnPercent * 100f)).ToString();
                collectAllButton.ActivateSelf();
                // Each matching reply replaces the collect listener, so the lambda always captures
                // the latest info's itemID.
                collectAllButton.onClick.RemoveAllListeners();
                collectAllButton.onClick.AddListener(() =>
                {
                    NetworkGame.Instance().CollectElementsFromMiningStation(miningStationInfo.itemID);
                    MainCanvas.Get.Destroy(CanvasPanelType.MiningStationView);
                });
            }
            else
            {
                ClearView();
            }
        }

        private bool CheckMiningIdentity(Client.MiningStationInfo miningStationInfo)
        {
            if (mItem == null)
            {
                return false;
            }

            if (mItem.id != miningStationInfo.itemID)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Escape closes the panel the same way the close button does.
        /// </summary>
        public void OnCommand(KeyboardCommand command)
        {
            if (command.code == KeyCode.Escape)
            {
                OnCloseButton();
            }
        }
    }
}
