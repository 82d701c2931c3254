using UnityEngine;
using UnityEngine.UI;

namespace Nebula.UI.Portrait
{
    /// <summary>
    /// The portrait action panel: its buttons are filled by the actions manager of the shown
    /// data's action type, working on the data's source view. An unknown type closes the panel.
    /// </summary>
    public class HudActionsView : BaseView
    {
        public enum HudActionType
        {
            CargoSpace,
            CargoStation,
            Station,
            Bank,
            Auction,
            Store,
            Consumables,
            WriteMail,
            MessageDetail,
            ReadMail,
            MyCoalition,
            FindCoalition,
            Friend
        }

        /// <summary>What the panel acts for: the action type and the view whose selection it uses.</summary>
        public class Data
        {
            public HudActionType actionType { get; set; }
            public object source { get; set; }
        }

        public Button[] buttons;

        private BaseItemActionsManager mManager;

        public override void Setup(object objData)
        {
            var data = objData as Data;
            mManager = data == null ? null : BaseItemActionsManager.Create(buttons, data);
            if (mManager == null)
            {
                foreach (var button in buttons)
                {
                    button.DeactivateSelf();
                }
                MainCanvas.Get.Destroy(CanvasPanelType.PortraitHudActionsView);
                return;
            }
            mManager.Setup();
        }
    }
}
