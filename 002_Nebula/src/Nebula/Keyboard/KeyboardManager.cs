using System.Collections.Generic;
using UnityEngine;

using Game.Space;
using Nebula.Mmo.Games;

namespace Nebula.Keyboard {
public class KeyboardManager : Singleton<KeyboardManager>, IKeyboardManager {
    private static readonly KeyCode[] sKeys = (KeyCode[])System.Enum.GetValues(typeof(KeyCode));

    private readonly Dictionary<KeyboardType, IKeyboard> mKeyboards = new Dictionary<KeyboardType, IKeyboard> {
        { KeyboardType.Default, new DefaultKeyboard() },
        { KeyboardType.Game, new GameKeyboard() }
    };

    private IKeyboard mKeyboard;

    public void ChangeKeyboard(IKeyboard keyboard) {
        mKeyboard = keyboard;
    }

    public IKeyboard GetKeyboard(KeyboardType type) {
        return mKeyboards[type];
    }

    void Awake() {
        ChangeKeyboard(GetKeyboard(KeyboardType.Default));
    }

    void OnEnable() {
        Events.GameBehaviourChanged += Events_GameBehaviourChanged;
    }

    void OnDisable() {
        Events.GameBehaviourChanged -= Events_GameBehaviourChanged;
    }

    /// <summary>
    /// The game's keys work in the world and the workshop; any other state of the game server
    /// gives back the menus' keys.
    /// </summary>
    void Events_GameBehaviourChanged(GameType game, GameState state) {
        if (game == GameType.Game) {
            bool inGame = state == GameState.NebulaGameWorldEntered || state == GameState.NebulaGameWorkshopEntered;
            ChangeKeyboard(GetKeyboard(inGame ? KeyboardType.Game : KeyboardType.Default));
        }
    }

    /// <summary>
    /// Each key pressed this frame goes to the key map in use.
    /// </summary>
    void Update() {
        foreach (KeyCode code in sKeys) {
            if (Input.GetKeyDown(code)) {
                mKeyboard.OnKeyDown(this, code);
            }
        }
    }
}
}
