// Engine stand-in: Slider holds a value kept within its range and raises onValueChanged when it changes.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }

        public SliderEvent onValueChanged = new SliderEvent();
        private float minValueField;
        private float maxValueField = 1f;
        private bool wholeNumbersField;
        private float valueField;

        /// <summary>Changing the range or wholeNumbers brings the value back into it (raising onValueChanged if it moves).</summary>
        public float minValue { get { return minValueField; } set { if (minValueField == value) return; minValueField = value; Set(valueField); } }
        public float maxValue { get { return maxValueField; } set { if (maxValueField == value) return; maxValueField = value; Set(valueField); } }
        public bool wholeNumbers { get { return wholeNumbersField; } set { if (wholeNumbersField == value) return; wholeNumbersField = value; Set(valueField); } }

        public float value
        {
            get { return wholeNumbersField ? Mathf.Round(valueField) : valueField; }
            set { Set(value); }
        }

        private void Set(float input)
        {
            float v = Mathf.Clamp(input, Mathf.Min(minValueField, maxValueField), Mathf.Max(minValueField, maxValueField));
            if (wholeNumbersField) v = Mathf.Round(v);
            if (valueField == v) return;
            valueField = v;
            onValueChanged.Invoke(v);
        }
    }
}
