/*
 * Checks logins and passwords. Length and characters are tested by separate methods, and each
 * check returns false on null.
 */
using System.Linq;

namespace ServerClientCommon
{
    /// <summary>
    /// The rules for logins and passwords: a login is 4 to 16 latin letters, digits or '_'; a
    /// password is 6 to 32 visible ASCII characters.
    /// </summary>
    public class LoginTextUtilities
    {
        public const int MIN_LOGIN_LENGTH = 4;
        public const int MAX_LOGIN_LENGTH = 16;
        public const int MIN_PASSWORD_LENGTH = 6;
        public const int MAX_PASSWORD_LENGTH = 32;

        public bool IsLoginLengthValid(string login)
        {
            // Both bounds are inclusive: logins of 4 and 16 characters pass, while 3 and 17 fail.
            return login != null && login.Length >= MIN_LOGIN_LENGTH && login.Length <= MAX_LOGIN_LENGTH;
        }

        public bool IsLoginCharacterValid(char c)
        {
            // Only ASCII letters count, so letters such as é or Cyrillic ones fail.
            return (c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '_';
        }

        public bool IsLoginCharactersValid(string login)
        {
            // An empty string passes here because All is true when there are no elements; the
            // length check is what rejects it.
            return login != null && login.All(IsLoginCharacterValid);
        }

        public bool IsPasswordLengthValid(string password)
        {
            return password != null && password.Length >= MIN_PASSWORD_LENGTH && password.Length <= MAX_PASSWORD_LENGTH;
        }

        public bool IsPasswordCharactersValid(string password)
        {
            // Accepts codes 33 to 126 only. Spaces, control characters and anything beyond ASCII
            // fail, so "pass word" is rejected.
            return password != null && password.All(c => c > ' ' && c < 127);
        }
    }
}
