/*
 * Links two tabs, my coalition and find coalition, to their panels. Start attaches one listener to
 * each toggle, and each listener activates its panel when the toggle turns on and deactivates it
 * when it turns off. The two panels do not affect each other here.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Space;

namespace Nebula.UI
{
    public class Coalitions : MonoBehaviour
    {
        public Toggle myCoalitionToggle;
        public Toggle findCoalitionToggle;
        public GameObject myCoalitionView;
        public GameObject findCoalitionView;

        private void Start()
        {
            // Removing runtime listeners first keeps Start from adding a second copy if these
            // toggles were already wired from code.
            myCoalitionToggle.onValueChanged.RemoveAllListeners();
            myCoalitionToggle.onValueChanged.AddListener((ison) =>
            {
                if (ison)
                {
                    myCoalitionView.ActivateSelf();
                }
                else
                {
                    myCoalitionView.DeactivateSelf();
                }
            });
            findCoalitionToggle.onValueChanged.RemoveAllListeners();
            // Same pattern as above, applied to the find-coalition tab and its panel.
            findCoalitionToggle.onValueChanged.AddListener((ison) => 
            {
                if (ison)
                {
                    findCoalitionView.ActivateSelf();
                }
                else
                {
                    findCoalitionView.DeactivateSelf();
                }
            });
        }
    }
}
