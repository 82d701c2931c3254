// Engine stand-in: Image holds its sprites and fill settings; nothing is drawn.
using System;

namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        public Sprite sprite;
        private float fillAmountValue = 1f;
        [NonSerialized] private Sprite overrideSpriteValue;

        /// <summary>The sprite shown: the override when one is set, else the sprite. The override is not copied by Instantiate.</summary>
        public Sprite overrideSprite
        {
            get { return overrideSpriteValue != null ? overrideSpriteValue : sprite; }
            set { overrideSpriteValue = value; }
        }

        public float fillAmount
        {
            get { return fillAmountValue; }
            set { fillAmountValue = Mathf.Clamp01(value); }
        }
    }
}
