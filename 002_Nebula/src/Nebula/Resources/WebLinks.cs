/*
 * Holds two fixed web endpoint strings as readonly instance fields for other code to read.
 */
namespace Nebula.Resources
{
    public class WebLinks
    {
        public readonly string getCharactersUri = "https://www.game-backend.example/get_characters.php";
        public readonly string getNebulaCreditsUrl = "https://www.game-backend.example/get_credits.php";
    }
}
