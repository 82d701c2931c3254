/*
 * Singleton that keeps iOS in-app purchase state: a ready flag, a store label, a verification
 * address and an inventory.
 */
using UnityEngine;
using Game.Space;
using OnePF;

namespace Nebula.Inap {
public class iOSInapManager : Singleton<iOSInapManager> {
    public bool initialized { get; private set; }

    private bool local = false;
    private readonly string store = "IOS";

    private string verificationURL = "https://www.server.example/verifyIOS.php";

    public Inventory inventory { get; private set; }
}
}
