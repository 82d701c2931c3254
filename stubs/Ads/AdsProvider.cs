// Stand-in for the ads provider's SDK: it shows no ad and only records, in order, the calls made to it.
using System.Collections.Generic;

namespace Ads
{
    public static class AdsProvider
    {
        private static readonly List<string> calls = new List<string>();

        public static bool isInitialized { get; private set; }

        /// <summary>The calls received so far, oldest first.</summary>
        public static IReadOnlyList<string> Calls
        {
            get { lock (calls) return calls.ToArray(); }
        }

        public static void Initialize()
        {
            lock (calls) calls.Add("Initialize");
            isInitialized = true;
        }

        public static void ShowBanner(bool visible)
        {
            lock (calls) calls.Add("ShowBanner:" + visible);
        }
    }
}
