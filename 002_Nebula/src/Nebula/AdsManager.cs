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
    }
}
