using UnityEngine;

using Game.Space;

namespace Nebula.Keyboard {
public class KeyboardManager : Singleton<KeyboardManager>, IKeyboardManager {
    public void ChangeKeyboard(IKeyboard keyboard) {
    }

    /// <summary>
    /// Returns null for every type, so callers never get a keyboard here.
    /// </summary>
    public IKeyboard GetKeyboard(KeyboardType type) {
        return null;
    }
}
}
