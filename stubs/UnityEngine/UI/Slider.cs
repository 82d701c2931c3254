// Engine stand-in: Slider and Scrollbar hold a value kept within their range and raise onValueChanged when it changes.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        public enum Direction { LeftToRight, RightToLeft, BottomToTop, TopToBottom }
        [Serializable] public class SliderEvent : UnityEvent<float> { }

        public Direction direction = Direction.LeftToRight;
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

        public float normalizedValue
        {
            get { return Mathf.Approximately(minValueField, maxValueField) ? 0f : Mathf.InverseLerp(minValueField, maxValueField, value); }
            set { this.value = Mathf.Lerp(minValueField, maxValueField, value); }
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

    public class Scrollbar : Selectable
    {
        public enum Direction { LeftToRight, RightToLeft, BottomToTop, TopToBottom }
        [Serializable] public class ScrollEvent : UnityEvent<float> { }

        public Direction direction = Direction.LeftToRight;
        public ScrollEvent onValueChanged = new ScrollEvent();
        public int numberOfSteps;
        private float valueField;
        private float sizeField = 0.2f;

        public float size { get { return sizeField; } set { sizeField = Mathf.Clamp01(value); } }

        /// <summary>Kept within 0..1 (on the steps when numberOfSteps > 1); a new value raises onValueChanged.</summary>
        public float value
        {
            get { return valueField; }
            set
            {
                float v = Mathf.Clamp01(value);
                if (numberOfSteps > 1) v = Mathf.Round(v * (numberOfSteps - 1)) / (numberOfSteps - 1);
                if (valueField == v) return;
                valueField = v;
                onValueChanged.Invoke(v);
            }
        }
    }
}
