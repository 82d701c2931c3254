using Nebula;
using Nebula.Unity;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Utility
{
    /// <summary>
    /// The timer on the ad button: the time since the last ad (the kADSTime setting), shown on the
    /// button's text in minutes or in seconds; empty while no ad was shown yet.
    /// </summary>
    public class AdShowTimer : MonoBehaviour
    {
        public Text text;

        public bool inMinutes { get; private set; }

        /// <summary>The time since the last ad in the timer's unit; -1 while no ad was shown.</summary>
        public int value
        {
            get
            {
                var span = AdsManager.IsAdsTime(UserSettings.instance.isADSTimer);
                if (span == System.TimeSpan.MaxValue)
                {
                    return -1;
                }
                return (int)(inMinutes ? span.TotalMinutes : span.TotalSeconds);
            }
        }

        public void Init(bool minutes)
        {
            inMinutes = minutes;
            Update();
        }

        void Update()
        {
            int elapsed = value;
            text.text = elapsed < 0 ? string.Empty : elapsed.ToString();
        }
    }
}
