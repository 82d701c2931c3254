using System;
using Ads;

namespace Nebula
{
    /// <summary>
    /// The game's side of the ads provider.
    /// </summary>
    public static class AdsManager
    {
        /// <summary>
        /// Starts the provider the first time; later calls (each launcher start) leave it running.
        /// </summary>
        public static void Init()
        {
            if (!AdsProvider.isInitialized)
            {
                AdsProvider.Initialize();
            }
        }

        /// <summary>Shows or hides the ad banner.</summary>
        public static void ShowAds(bool show)
        {
            AdsProvider.ShowBanner(show);
        }

        /// <summary>
        /// The time since the last ad, from the setting's "year/month/day/hour/minute/second/" text;
        /// an unset or unreadable time counts as long ago.
        /// </summary>
        public static TimeSpan IsAdsTime(string lastAdTime)
        {
            var parts = (lastAdTime ?? string.Empty).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            int[] n = new int[6];
            if (parts.Length != 6 || Array.Exists(parts, p => !int.TryParse(p, out _)))
            {
                return TimeSpan.MaxValue;
            }
            for (int i = 0; i < 6; i++) n[i] = int.Parse(parts[i]);
            return DateTime.Now - new DateTime(n[0], n[1], n[2], n[3], n[4], n[5]);
        }
    }
}
