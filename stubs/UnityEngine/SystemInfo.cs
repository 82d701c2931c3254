// Engine stand-in: facts about the device the player runs on.
namespace UnityEngine
{
    public static class SystemInfo
    {
        /// <summary>The name of the system language (Application.systemLanguage), e.g. "English".</summary>
        public static string languageString => Application.systemLanguage.ToString();
    }
}
