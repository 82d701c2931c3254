/*
 * Carries one key code, fixed at construction, to command handlers.
 */
using UnityEngine;

namespace Nebula.Keyboard {
public class KeyboardCommand {

    public KeyboardCommand(KeyCode code) {
        this.code = code;
    }

    public KeyCode code { get; private set; }
}
}
