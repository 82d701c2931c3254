/*
 * Scrolls the first ScrollRect found in this object or its children to the bottom when the 1 key
 * is pressed.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Nebula.Test
{
    public class TestScrollRect : MonoBehaviour
    {
        ScrollRect scrollRect;

        void Start()
        {
            scrollRect = GetComponentInChildren<ScrollRect>();
        }

        void Update()
        {
            if (Input.GetKeyDown(KeyCode.Alpha1))
            {
                print("set scroll to end");
                // On a vertical ScrollRect, a normalized position of 0 is the bottom edge and 1 is
                // the top.
                scrollRect.verticalNormalizedPosition = 0;
            }
        }
    }
}
