/*
 * Lets the user pick how many of a stacked item to use, from 1 up to the stack count, and reports
 * every change to an optional listener.
 */
using UnityEngine;
using Nebula;
using Nebula.Client.Inventory;
using UnityEngine.UI;

namespace Nebula.UI
{
    public class SelectCountSlider : MonoBehaviour
    {
        public Slider slider;
        public Text minText;
        public Text maxText;

        public Text currentText;

        private ISelectCountSliderListener mListener;
        public void SetListener(ISelectCountSliderListener listener)
        {
            this.mListener = listener;
        }

        public int count { get; private set; }

        public void Select(ClientInventoryItem item)
        {
            // A missing item or a stack of one hides the slider and fixes count at 1.
            if(item != null && item.Count > 1)
            {
                gameObject.ActivateSelf();
                minText.text = "1";
                maxText.text = item.Count.ToString();
                slider.minValue = 1;
                slider.maxValue = item.Count;
                slider.value = item.Count;
                currentText.text = item.Count.ToString();
                // Old handlers are removed so that only the current item's closure updates count;
                // the slider starts at the maximum, so count equals the full stack until it is
                // moved.
                slider.onValueChanged.RemoveAllListeners();
                count = item.Count;
                slider.onValueChanged.AddListener((float val) =>
                {
                    // The cast truncates, so 3.7 gives 3, and the clamp keeps the result between 1
                    // and the captured stack count.
                    count = (int)Mathf.Clamp(val, 1.0f, item.Count);
                    currentText.text = count.ToString();
                    if (mListener != null)
                    {
                        mListener.OnChanged(count);
                    }
                });
            }
            else
            {
                count = 1;
                gameObject.DeactivateSelf();
            }
        }
    } 
}
