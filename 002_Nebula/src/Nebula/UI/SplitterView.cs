/*
 * A modal panel for picking a whole number between min and max with a slider. Create packs the
 * bounds and a callback into Data and shows the SplitterView panel. Setup wires the slider, labels
 * and buttons from that data, or disables them if the data is missing or of the wrong type. Select
 * passes the slider value to the callback and destroys the panel, and Close or Escape destroys it
 * without calling back.
 */
using System;
using Nebula.Keyboard;
using UnityEngine;
using UnityEngine.UI;

namespace Nebula.UI
{
    public class SplitterView : BaseView, IModalView
    {
        public class Data
        {
            public int min;
            public int max;
            public Action<int> selectAction;
        }

        public Button closeButton;
        public Slider slider;
        public Text currentCountText;
        public Text minCountText;
        public Text maxCountText;
		public Button selectButton;

        private Data mData;

        public override void Setup(object objData)
        {
            if (objData == null) { Clear(); return; }
            // The type check is exact, so a subclass of Data also leads to the cleared state.
            if (objData.GetType() != typeof(Data)) { Clear(); return; }

            mData = objData as Data;
            closeButton.SetSingleListener(() => { Game.Space.Singleton<MainCanvas>.Get.Destroy(CanvasPanelType.SplitterView); });
            slider.interactable = true;
            slider.minValue = mData.min;
            slider.maxValue = mData.max;
            // The slider starts at the maximum, and the count label is set to match it.
            slider.value = mData.max;
            slider.onValueChanged.RemoveAllListeners();
            slider.onValueChanged.AddListener((float val) => { currentCountText.text = ((int)val).ToString(); });
            currentCountText.text = mData.max.ToString();
            minCountText.text = mData.min.ToString();
            maxCountText.text = mData.max.ToString();
            selectButton.interactable = true;
            selectButton.SetSingleListener(() => {
                // The float slider value is truncated to an int before being passed on; the panel
                // is destroyed even when there is no callback.
                if (mData.selectAction != null)
                    mData.selectAction((int)slider.value);
                Game.Space.Singleton<MainCanvas>.Get.Destroy(CanvasPanelType.SplitterView);
            });
        }

        private void Clear()
        {
            closeButton.SetSingleListener(() => { Game.Space.Singleton<MainCanvas>.Get.Destroy(CanvasPanelType.SplitterView); });
            selectButton.interactable = false;
            slider.interactable = false;
            minCountText.text = string.Empty;
            maxCountText.text = string.Empty;
            currentCountText.text = string.Empty;
        }

        public static void Create(int min, int max, Action<int> selectAction)
        {
            var data = new Data
            {
                min = min,
                max = max,
                selectAction = selectAction
            };
            Game.Space.Singleton<MainCanvas>.Get.Show(CanvasPanelType.SplitterView, data, null);
		}

		public void OnCommand(KeyboardCommand command)
		{
			if (command.code == KeyCode.Escape) {
                // Escape goes through the close button, and only while that button object still
                // exists.
                if (closeButton)
                    closeButton.SubmitMe();
			}
		}
    }
}
