/*
 * Holds the text, colors and trend for one displayed property, and formats the signed change
 * between an old and a new value into valueDifference.
 */
using UnityEngine;

namespace Nebula.UI
{
    public class PropertyData
    {
        public string key { get; set; }

        public string value { get; set; }

        public Color keyColor { get; set; }

        public Color valueColor { get; set; }

        public UpStatus upStatus { get; set; }

        public string valueDifference { get; set; }
        
        public string valueSuffix { get; set; }
        
        /// <summary>
        /// The change is scaled by factor and left empty when it is zero or when upStatus is Equal,
        /// so upStatus must be set first; new 12, old 10, factor 5 gives "+10", and new 8, old 10
        /// gives "-2".
        /// </summary>
        public void SetIntValueDifference(int newValue, int oldValue, int factor = 1)
        {
            int difference = (newValue - oldValue) * factor;
            if (difference == 0)
            {
                valueDifference = string.Empty;
                return;
            }
            if (upStatus == UpStatus.Equal)
            {
                valueDifference = string.Empty;
                return;
            }
            if (difference > 0)
            {
                valueDifference = string.Format("+{0}", difference);
            }
            else
            {
                valueDifference = string.Format("-{0}", Mathf.Abs(difference));
            }
        }
        
        /// <summary>
        /// Follows the same rules as the integer version but with two decimals, and
        /// Mathf.Approximately treats a near-zero change as none; new 0.5, old 1.25 gives "-0.75".
        /// </summary>
        public void SetFloatValueDifference(float newValue, float oldValue, float factor = 1.0f)
        {
            float difference = (newValue - oldValue) * factor;
            if (Mathf.Approximately(difference, 0.0f))
            {
                valueDifference = string.Empty;
                return;
            }
            if (upStatus == UpStatus.Equal)
            {
                valueDifference = string.Empty;
                return;
            }
            if (difference > 0)
            {
                valueDifference = string.Format("+{0:F2}", difference);
            }
            else
            {
                valueDifference = string.Format("-{0:F2}", Mathf.Abs(difference));
            }
        }
    } 
}
