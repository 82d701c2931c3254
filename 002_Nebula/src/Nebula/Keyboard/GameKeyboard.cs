/*
 * Handles game keys first and passes anything it does not handle to the default Escape handling.
 * While an input field is focused, it swallows every key except Escape. Digits 1–6 press the
 * matching HUD skill button. M toggles the map and W/S drive the move-stop button, but only once
 * the game world is entered.
 */
using UnityEngine;

using Game.Space;

using Nebula.UI;
using Nebula.UI.Base;
using Nebula.Mmo.Games;

namespace Nebula.Keyboard {
public class GameKeyboard : DefaultKeyboard {
    public override bool OnKeyDown(IKeyboardManager manager, KeyCode code) {

        // Returning true here keeps typed digits or letters from firing skills, the map or
        // movement; Escape still passes so it can close views.
        if(code != KeyCode.Escape && Singleton<MainCanvas>.Get && Singleton<MainCanvas>.Get.anyIputFocused) {
            Debug.Log("some input field focused");
            return true;
        }

        switch (code) {
            case KeyCode.Alpha1:
            case KeyCode.Alpha2:
            case KeyCode.Alpha3:
            case KeyCode.Alpha4:
            case KeyCode.Alpha5:
            case KeyCode.Alpha6: {
                    // The number keys need only the control HUD. If the HUD or the matching button
                    // is missing, the key falls through to the default handling, which returns
                    // false.
                    GameObject hud = Singleton<MainCanvas>.Get.GetView(CanvasPanelType.ControlHUDView);
                    if(hud) {
                        SkillButton skillButton = GetSkillButton(hud, code);
                        if (skillButton) {
                            skillButton.OnKeyboardUse();
                            return true;
                        }
                    }
                    break;
                }
            case KeyCode.M: {
                    if(InWorld()) {
                        // This toggles the map: it closes the map view if the canvas already has
                        // one and opens it otherwise.
                        if(Singleton<MainCanvas>.Get.Exists(CanvasPanelType.MapView)) {
                            MapView.Close();
                        } else {
                            GameActionsBase.ShowMap();
                        }

                        return true;
                    }

                    break;
                }
            case KeyCode.W: {
                    // W and S hand their own key code to the one move-stop button, so that button
                    // decides which action each key takes.
                    if (InWorld() && MoveStopKeys(code)) {

                        return true;
                    }

                    break;
                }
            case KeyCode.S: {
                    if (InWorld() && MoveStopKeys(code)) {

                        return true;
                    }

                    break;
                }
        }

        // Escape and any unhandled key end up here.
        return base.OnKeyDown(manager, code);
    }

    #region Private logic
    private bool MoveStopKeys(KeyCode code) {
        GameObject hud = Singleton<MainCanvas>.Get.GetView(CanvasPanelType.ControlHUDView);

        if (hud) {
            MoveStopButton moveStopButton = hud.GetComponentInChildren<MoveStopButton>();

            if (moveStopButton) {
                moveStopButton.OnKeyboardUse(code);

                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// This is true only when the engine exists, its active game is the main game and the network
    /// strategy is the world-entered state.
    /// </summary>
    private bool InWorld() {
        if(Singleton<MmoEngine>.Get && Singleton<MmoEngine>.Get.ActiveGame == GameType.Game) {
            if (NetworkGame.Instance().CurrentStrategy == GameState.NebulaGameWorldEntered) {
                return true;
            }
        }

        return false;
    }

    private SkillButton GetSkillButton(GameObject hud, KeyCode code) {
        int index = KeyCode2SkillIndex(code);
        if(index >= 0) {
            SkillButton[] skillButtons = hud.GetComponentsInChildren<SkillButton>();
            foreach(SkillButton b in skillButtons) {
                if(b.skillIndex == index) {
                    return b;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Maps the keys to zero-based slots; for example, Alpha3 gives 2, so the button with
    /// skillIndex 2 answers the 3 key. Other keys give -1, and GetSkillButton then returns null.
    /// </summary>
    private int KeyCode2SkillIndex(KeyCode code) {
        switch(code) {
            case KeyCode.Alpha1:
                return 0;
            case KeyCode.Alpha2:
                return 1;
            case KeyCode.Alpha3:
                return 2;
            case KeyCode.Alpha4:
                return 3;
            case KeyCode.Alpha5:
                return 4;
            case KeyCode.Alpha6:
                return 5;
            default:
                return -1;
        }
    }
    #endregion
}
}
