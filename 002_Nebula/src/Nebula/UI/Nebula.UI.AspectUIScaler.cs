/*
 * Once a second, scales this object linearly with the screen aspect ratio, caps the scale at 1 and
 * then subtracts 0.05.
 */
using UnityEngine;

namespace Nebula.UI
{
	public class AspectUIScaler : MonoBehaviour
	{
		private const float MIN_ASPECT_RATIO = 4.0f / 3;
		private const float MAX_ASPECT_RATIO = 5.0f / 3;
		private const float MIN_SCALE = 3.0f / 4;
		private const float MAX_SCALE = 1.0f;

		private const float ADJUST_INTERVAL = 1; // in seconds

		private float mAdjustTimer = 0.0f;

		private void AdjustScale()
		{
			var slope = 0.74999857f;
			float aspectRatio = (float)Screen.width / Screen.height;
			// The scale is 1 at aspect 5/3 and falls by about 0.75 per unit of aspect: 4/3 gives
			// 0.75 (final 0.70), and 16/9 is capped to 1 (final 0.95).
			float scale = 1f - slope * MAX_ASPECT_RATIO + slope * aspectRatio;

			if (scale > 1.0f)
				scale = 1f;

			scale -= 0.05f;

			transform.localScale = new Vector3(scale, scale, 1);
		}

		private void Update()
		{
			mAdjustTimer -= Time.deltaTime;

			if (mAdjustTimer <= 0.0f)
			{
				mAdjustTimer = ADJUST_INTERVAL;
				AdjustScale();
			}
		}
	}
}
