/*
 * Drives the player ship's move/stop toggle from a UI button and from the W and S keys. The button
 * keeps its own state, mState, and a sprite shows that state. Every half second Update pushes this
 * state back onto the avatar, so the button's state is what the ship is made to follow.
 */
using Game.Space;
using Nebula.Mmo.Games;
using UnityEngine;
using UnityEngine.UI;

namespace Nebula.UI
{
    public class MoveStopButton : MonoBehaviour
    {
        public Image moveButtonIcon;

        public enum ButtonState
        {
            Move,
            Stop            
        }

        /// <summary>
        /// The state starts as Stop, so on the first Update check a ship that reports moving is
        /// sent Stop.
        /// </summary>
        private ButtonState mState = ButtonState.Stop;
        private float mUpdateTime;

        public void OnMoveStopButton()
        {
            Mmo.Items.MyItem avatar = NetworkGame.Instance().Avatar;

            if (avatar == null)
            {
                return;
            }

            if (!avatar.View)
            {
                return;
            }

            // If the avatar reports neither stopped nor moving, a click changes nothing.
            if (avatar.isShipStopped)
            {
                avatar.Move();
                SetState(ButtonState.Move);
            }
            else if (avatar.isShipMoved)
            {
                avatar.Stop();
                SetState(ButtonState.Stop);
            }
        }

        /// <summary>
        /// Unlike the toggle, this only ever starts moving, and does nothing when the state is
        /// already Move.
        /// </summary>
        public void Move()
        {
            if (mState != ButtonState.Move)
            {
                Mmo.Items.MyItem avatar = NetworkGame.Instance().Avatar;

                if (avatar == null)
                {
                    return;
                }

                if (!avatar.View)
                {
                    return;
                }

                avatar.Move();
                SetState(ButtonState.Move);
            }
        }

        public void OnKeyboardUse(KeyCode code)
        {
            if (code == KeyCode.W)
            {
                // W acts only from Stop and S acts only from Move, so holding a key does not flip
                // the ship back and forth.
                if (mState == ButtonState.Stop)
                {
                    OnMoveStopButton();
                }
            }
            else if (code == KeyCode.S)
            {
                if (mState != ButtonState.Stop)
                {
                    OnMoveStopButton();
                }
            }
        }

        private void SetState(ButtonState state)
        {
            // The icon is swapped only on an actual state change. Move shows the "empty1" icon and
            // Stop shows "speed1".
            if (mState != state)
            {
                mState = state;

                switch (mState)
                {
                    case ButtonState.Move:
                        {
                            moveButtonIcon.overrideSprite = NRes.Get.sprites.GetObject("icons/empty1");
                        }
                        break;

                    case ButtonState.Stop:
                        {
                            moveButtonIcon.overrideSprite = NRes.Get.sprites.GetObject("icons/speed1");
                        }
                        break;
                }
            }
        }

        void Update()
        {            
            // Сразу после перезагрузки карты, команда перемещения от сервера скорее всего еще не пришла.
            // Во избежания расхождений, клиент будет артифициально запрашивать команду стоп/движение корабля.

            if (Time.time > mUpdateTime)
            {
                // The check runs at most every 0.5 s: a check at Time.time 10.2 sets the next one
                // to after 10.7.
                mUpdateTime = Time.time + 0.5f;

                Mmo.Items.MyItem avatar = NetworkGame.Instance().Avatar;

                if (avatar != null)
                {
                    // Only a mismatch triggers a command, and it goes to the avatar; mState itself
                    // is never changed here.
                    if (avatar.isShipStopped && mState == ButtonState.Move)
                    {
                        avatar.Move();
                    }
                    else
                        if (avatar.isShipMoved && mState == ButtonState.Stop)
                        {
                            avatar.Stop();
                        }
                }
            }
        }
    }
}
