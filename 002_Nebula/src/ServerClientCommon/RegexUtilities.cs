using System.Text.RegularExpressions;

namespace ServerClientCommon
{
    /// <summary>
    /// Text checks by regular expression.
    /// </summary>
    public class RegexUtilities
    {
        private static readonly Regex sEmail = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s]+$");

        /// <summary>One @, a name before it and a dotted domain after it, no spaces.</summary>
        public bool IsValidEmail(string email)
        {
            return !string.IsNullOrEmpty(email) && sEmail.IsMatch(email);
        }
    }
}
