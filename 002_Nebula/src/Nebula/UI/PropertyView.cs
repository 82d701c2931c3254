/*
 * Renders one PropertyData as a row: key and value texts with their colors, an arrow image showing
 * the trend, and a colored difference text.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Nebula.UI
{
    public class PropertyView : MonoBehaviour
    {
        public Text keyText;
        public Text valueText;
        public Image upImage;
        public Text valueDifferenceText;

        public void SetData(PropertyData data)
        {
            keyText.text = data.key;
            valueText.text = data.value;
            // The suffix is appended directly, so value "120" with suffix "%" reads "120%".
            if (!string.IsNullOrEmpty(data.valueSuffix))
            {
                valueText.text += data.valueSuffix;
            }
            SetKeyColor(data.keyColor);
            SetValueColor(data.valueColor);
            SetUpStatus(data.upStatus);
            SetDifference(data.valueDifference, data.upStatus);
        }

        public void SetKeyColor(Color c)
        {
            keyText.color = c;
        }

        public void SetValueColor(Color c)
        {
            valueText.color = c;
        }

        /// <summary>
        /// Up shows a green upright arrow, and Down shows the same image turned 180 degrees in red;
        /// any other status deactivates the image's object.
        /// </summary>
        public void SetUpStatus(UpStatus status)
        {
            if (status == UpStatus.Up)
            {
                upImage.color = Color.green;
                upImage.transform.localRotation = Quaternion.identity;
            }
            else if (status == UpStatus.Down)
            {
                upImage.color = Color.red;
                upImage.transform.localRotation = Quaternion.Euler(0, 0, 180);
            }
            else
            {
                upImage.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// The text is used as given, while its color follows the status, white for Equal; any
        /// status other than the three keeps the previous color.
        /// </summary>
        public void SetDifference(string valueDifference, UpStatus upStatus)
        {
            if (string.IsNullOrEmpty(valueDifference))
            {
                valueDifferenceText.text = string.Empty;
            }
            valueDifferenceText.text = valueDifference;
            if (upStatus == UpStatus.Equal)
            {
                valueDifferenceText.color = Color.white;
            }
            else if (upStatus == UpStatus.Down)
            {
                valueDifferenceText.color = Color.red;
            }
            else if (upStatus == UpStatus.Up)
            {
                valueDifferenceText.color = Color.green;
            }
        }
    } 
}
