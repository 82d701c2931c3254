using Common;

namespace Nebula.Login
{
    /// <summary>
    /// The user the login server accepted: login, game reference, how they logged in and their
    /// social network ids (empty when absent).
    /// </summary>
    public class LoggedUser
    {
        public string login { get; private set; }
        public string gameRef { get; private set; }
        public LoginMethod method { get; private set; }
        public string facebookId { get; private set; }
        public string vkontakteId { get; private set; }

        public void SetLogin(string value)
        {
            login = value;
        }

        public void SetGameRef(string value)
        {
            gameRef = value;
        }

        public void SetMethod(LoginMethod value)
        {
            method = value;
        }

        public void SetFacebookId(string value)
        {
            facebookId = value;
        }

        public void SetVkontakteId(string value)
        {
            vkontakteId = value;
        }
    }
}
