// Engine stand-in: Image holds its sprites and fill settings; nothing is drawn.
using System;

namespace UnityEngine.UI
{
    public class MaskableGraphic : Graphic
    {
        public bool maskable = true;
    }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }

        public Sprite sprite;
        public Type type = Type.Simple;
        public FillMethod fillMethod = FillMethod.Radial360;
        public bool preserveAspect;
        public bool fillClockwise = true;
        public int fillOrigin;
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

        public void SetNativeSize() { }
    }
}
