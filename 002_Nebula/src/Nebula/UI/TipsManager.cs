using Nebula.Client.Help;
using UnityEngine;

namespace Nebula.UI
{
    /// <summary>
    /// Shows the hints of a game event (e.g. "group_opened") in the hint panel. Each hint is shown
    /// until the player has closed it (or it timed out) once; that is kept in PlayerPrefs.
    /// </summary>
    public static class TipsManager
    {
        /// <summary>Seconds a hint stays on screen.</summary>
        private const float TIP_INTERVAL = 10f;
        private const string SHOWN_KEY_PREFIX = "tip_shown_";

        public static void FireEvent(string eventName)
        {
            if (!MainCanvas.Get || !NRes.Get)
            {
                return;
            }
            foreach (TipInfo tip in NRes.Get.raw.tips.TipsForEvent(eventName))
            {
                if (PlayerPrefs.GetInt(SHOWN_KEY_PREFIX + tip.id, 0) != 0)
                {
                    continue;
                }
                MainCanvas.Get.Show(CanvasPanelType.TipView, new TipView.Data
                {
                    interval = TIP_INTERVAL,
                    tip = tip,
                    closeAction = MarkShown
                });
            }
        }

        private static void MarkShown(TipInfo tip)
        {
            PlayerPrefs.SetInt(SHOWN_KEY_PREFIX + tip.id, 1);
            PlayerPrefs.Save();
        }
    }
}
