/*
 * Singleton holding a local flag and a verification address for the web client.
 */
using UnityEngine;

public class WebClientInapManager : Game.Space.Singleton<WebClientInapManager> {
    private bool local = false;

    private string verificationURL = "https://www.server.example/verify_webplayer.php";
}
