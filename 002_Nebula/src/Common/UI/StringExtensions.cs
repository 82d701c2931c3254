namespace Common.UI
{
    /// <summary>
    /// Formatting helpers for UI and log text.
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>string.Format with the text as the format, e.g. "{0} km".Fmt(5).</summary>
        public static string Fmt(this string format, params object[] args)
        {
            return string.Format(format, args);
        }
    }
}
