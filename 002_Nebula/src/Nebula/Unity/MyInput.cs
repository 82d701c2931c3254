/*
 * Turns touch input into a pinch zoom value, the first finger's drag as two axes, and checks for a
 * single finger and for a tap ending.
 */
using UnityEngine;

namespace Nebula.Unity
{
    public static class MyInput
    {
        /// <summary>
        /// Positive when two fingers spread, negative when they pinch, in pixels per frame.
        /// Example: a gap of 100 last frame and 120 now gives 20; fewer than two touches gives 0.
        /// </summary>
        public static float zoomAxis
        {
            get
            {
                if (Input.touchCount < 2)
                {
                    return 0;
                }
                // Store both touches.
                Touch touchZero = Input.GetTouch(0);
                Touch touchOne = Input.GetTouch(1);

                // Find the position in the previous frame of each touch.
                Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
                Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

                // Find the magnitude of the vector (the distance) between the touches in each frame.
                float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
                float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;

                // Find the difference in the distances between each frame.
                float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;
                return -deltaMagnitudeDiff;
            }
        }

        /// <summary>
        /// The first touch's movement since last frame in pixels, or 0 with no touch; verticalAxis
        /// does the same for y.
        /// </summary>
        public static float horizontalAxis
        {
            get 
            {
                if (Input.touchCount > 0)
                {
                    return Input.touches[0].deltaPosition.x;
                }
                return 0f;
            }
        }
        
        public static float verticalAxis
        {
            get 
            {
                if (Input.touchCount > 0)
                {
                    return Input.touches[0].deltaPosition.y;
                }
                return 0f;
            }
        }
        
        public static bool hasRotateInput
        {
            get 
            {
                return Input.touchCount == 1;
            }
        }

        /// <summary>
        /// True only in the frame a lone finger lifts; with a second finger down it is false.
        /// </summary>
        public static bool checkTapEnd
        {
            get 
            {
                if (Input.touchCount == 1 && Input.touches[0].phase == TouchPhase.Ended)
                {
                    return true;
                }
                return false;
            }
        }
    }
}
