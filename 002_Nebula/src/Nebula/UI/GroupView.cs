/*
 * Group panel with two tabs: each toggle shows its own sub-view while on and hides it while off.
 * Start wires the toggles and raises the "group_opened" tip event. The close button asks
 * MainCanvas to destroy the Group panel.
 */
namespace Nebula.UI
{
    using Game;
    using Game.Space;

    using UnityEngine;
    using UnityEngine.UI;
    
    using Nebula.Client;
    using Nebula.Mmo.Games;

    public class GroupView : BaseView
    {
        public Toggle myGroupViewToggle;
        public Toggle findGroupToggle;

        public GameObject myGroupView;
        public GameObject findGroupView;

        public override void Setup (object objData)
        {
            base.Setup(objData);
        }

        void Start()
        {
            // Clears listeners added from code before adding the single show/hide handler, so the
            // same toggle never runs two handlers.
            myGroupViewToggle.onValueChanged.RemoveAllListeners();
            myGroupViewToggle.onValueChanged.AddListener((isOn) => {
                if (isOn)
                    myGroupView.ActivateSelf();
                else
                    myGroupView.DeactivateSelf();
            });

            findGroupToggle.onValueChanged.RemoveAllListeners();
            findGroupToggle.onValueChanged.AddListener((isOn) => {
                if (isOn)
                    findGroupView.ActivateSelf();
                else
                    findGroupView.DeactivateSelf();
            });

            // Sent from Start, so it fires once per panel instance, when the instance first runs.
            TipsManager.FireEvent("group_opened");
        }

        public void OnCloseButtonClick()
        {
            Singleton<MainCanvas>.Get.Destroy(CanvasPanelType.Group);
        }

    }

}
