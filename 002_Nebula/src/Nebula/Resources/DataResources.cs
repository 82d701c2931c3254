namespace Nebula.Resources
{
    /// <summary>
    /// Texts of the launcher screens, read from the game's string tables in the user's language.
    /// </summary>
    public static class DataResources
    {
        public static string GetLauncherString(string key)
        {
            return NRes.Get.strings.Get(key);
        }
    }
}
