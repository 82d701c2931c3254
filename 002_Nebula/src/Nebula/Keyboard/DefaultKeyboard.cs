/*
 * Sends Escape to the topmost modal view when one is open, otherwise to the main canvas, wrapped
 * in a KeyboardCommand. It reports the key as handled only when the key is Escape and a canvas
 * exists; every other key returns false.
 */
using UnityEngine;

using Game.Space;

using Nebula.UI;
using Nebula.UI.Base;
using Nebula.Mmo.Games;

namespace Nebula.Keyboard {
public class DefaultKeyboard : IKeyboard {
    public virtual bool OnKeyDown(IKeyboardManager manager, KeyCode code) {

        if(code == KeyCode.Escape) {
            MainCanvas mainCanvas = Singleton<MainCanvas>.Get;
            if(mainCanvas) {
                IModalView modalView = mainCanvas.GetTopModalView();
                if(modalView != null) {
                    modalView.OnCommand(new KeyboardCommand(KeyCode.Escape));
                } else {
                    mainCanvas.OnCommand(new KeyboardCommand(KeyCode.Escape));
                }

                return true;
            }
        }

        return false;
    }
}
}
