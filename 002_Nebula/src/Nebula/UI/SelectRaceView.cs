using System.Collections.Generic;
using Common;
using Game.Space;
using UnityEngine.UI;

namespace Nebula.UI
{
    /// <summary>
    /// First step of creating a character: one button for each race, in race order (Humans,
    /// Borguzands, Criptizoids). A race goes on to the workshop step; close returns to the
    /// character screen and its ship.
    /// </summary>
    public class SelectRaceView : BaseView
    {
        public List<Button> raceButtons;
        public Button closeButton;

        public override void Setup(object objData)
        {
            for (int i = 0; i < raceButtons.Count; i++)
            {
                var race = (Race)i;
                raceButtons[i].GetComponentInChildren<Text>().text = Singleton<NRes>.Get.strings.Race(race);
                raceButtons[i].SetSingleListener(() =>
                {
                    Singleton<MainCanvas>.Get.Destroy(CanvasPanelType.SelectRaceView);
                    Singleton<MainCanvas>.Get.Show(CanvasPanelType.SelectWorkshopView, race);
                });
            }
            closeButton.SetSingleListener(() =>
            {
                Singleton<MainCanvas>.Get.Destroy(CanvasPanelType.SelectRaceView);
                Singleton<MainCanvas>.Get.Show(CanvasPanelType.SelectCharacterView);
                if (SelectCharacterShip.mModel != null)
                {
                    SelectCharacterShip.mModel.SetActive(true);
                }
            });
        }
    }
}
