using System.Collections.Generic;
using Common;
using Game.Space;
using UnityEngine;
using UnityEngine.UI;

namespace Nebula.UI
{
    /// <summary>
    /// Second step of creating a character: the workshops of the race chosen before (Setup takes
    /// the Race), one toggle each. Choosing one shows its stats and its ship model; next goes on
    /// to the name with the race, the workshop and the race's icon; close goes back to the races.
    /// </summary>
    public class SelectWorkshopView : BaseView
    {
        public GameObject model;
        public List<Toggle> workshopToggles;
        public SelectCharacterWorkshopStatView statView;
        public Button nextButton;
        public Button closeButton;

        private Race mRace;
        private Workshop mWorkshop;

        public override void Setup(object objData)
        {
            mRace = (Race)objData;
            var workshops = new List<Workshop>();
            for (var workshop = (Workshop)0; workshop < Workshop.Max; workshop++)
            {
                if (CommonUtils.RaceForWorkshop(workshop) == mRace)
                {
                    workshops.Add(workshop);
                }
            }
            for (int i = 0; i < workshopToggles.Count; i++)
            {
                var toggle = workshopToggles[i];
                toggle.isOn = false;
                toggle.gameObject.SetActive(i < workshops.Count);
                if (i < workshops.Count)
                {
                    var workshop = workshops[i];
                    toggle.GetComponentInChildren<Text>().text = Singleton<NRes>.Get.strings.Workshop(workshop);
                    toggle.SetSingleListener(isOn =>
                    {
                        if (isOn)
                        {
                            Choose(workshop);
                        }
                    });
                }
            }
            // Next waits for a workshop; the stats stay empty until one is chosen.
            nextButton.interactable = false;
            nextButton.SetSingleListener(() => Singleton<MainCanvas>.Get.Show(CanvasPanelType.InputCharacterName,
                new InputCharacterNameView.CreateData { race = mRace, workshop = mWorkshop, icon = (int)mRace }));
            closeButton.SetSingleListener(() =>
            {
                DestroyModel();
                Singleton<MainCanvas>.Get.Destroy(CanvasPanelType.SelectWorkshopView);
                Singleton<MainCanvas>.Get.Show(CanvasPanelType.SelectRaceView);
            });
        }

        private void Choose(Workshop workshop)
        {
            mWorkshop = workshop;
            statView.SetWorkshop(workshop);
            DestroyModel();
            model = new GameObject("Ship " + workshop);
            nextButton.interactable = true;
        }

        /// <summary>Removes the workshop's ship model before the panel goes.</summary>
        public void DestroyModel()
        {
            if (model)
            {
                Destroy(model);
                model = null;
            }
        }
    }
}
