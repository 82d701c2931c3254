using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Common
{
    /// <summary>
    /// Reading values of the shared tables (e.g. the inputs of a skill definition).
    /// </summary>
    public static class CommonExtensions
    {
        /// <summary>The value under the key as T, or the default when it is missing or does not convert.</summary>
        public static T GetValue<T>(Hashtable table, string key, T defaultValue)
        {
            return table == null ? defaultValue : table.GetValue<T>(key, defaultValue);
        }
    }
}
