/*
 * Toggles the player's accelerated movement from a UI button and swaps the button icon to match. A
 * press turns acceleration on unless the target is in combat, or turns it off if it is already on.
 * Every half second Update resyncs the icon with player.shiftPressed, and CheckCombat cancels
 * acceleration once combat starts. The two checks run on separate timers.
 */
using Game.Space;
using Nebula;
using Nebula.Mmo.Games;
using UnityEngine;
using UnityEngine.UI;

namespace Nebula.UI
{
	public class AcceleratedMoveButton : MonoBehaviour
	{
		public Image acceleratedMoveButtonIcon;

		public enum ButtonState
		{
			Normal,
			Accelerated
		}

		private float m_UpdateTime;
		private ButtonState m_State;
		/// <summary>
		/// Starting at 4 also skips icon syncing for the first four seconds after load; SetState
		/// resets it to 4.
		/// </summary>
		private float m_StateCooldown = 4f; // предотвращает мигание спрайта кнопки при переключении
		/// <summary>
		/// Countdown to the next CheckCombat test, reset to 0.5 each time it expires.
		/// </summary>
		private float m_CombatTimer = 0.5f;

		private void Start()
		{
			Button button = GetComponentInChildren<Button>();
			button.SetSingleListener(OnAccelerateButton);
		}

		// private methods
		private void OnAccelerateButton()
		{
			var player = NetworkGame.Instance().Avatar;

			if (player == null)
				return;

			if (player.View == null)
				return;

			// shiftPressed serves as the current acceleration flag: when it is false the press
			// turns acceleration on, otherwise it turns acceleration off.
			if (!player.shiftPressed)
			{
				if (!player.target.inCombat)
				{
					// If a MoveStopButton exists in the scene, its Move is called before
					// acceleration is enabled.
					MoveStopButton moveStop = FindObjectOfType<MoveStopButton>();
					if (moveStop)
						moveStop.Move();
					player.Accelerate(true);
					SetState(ButtonState.Accelerated);
				}
				else
				{
					MainCanvas.Get.logView.Add(NRes.Get.strings.Get("acceleration_in_combat_error").Color("magenta"));
				}
			}
			else if (player.shiftPressed)
			{
				player.Accelerate(false);
				SetState(ButtonState.Normal);
			}
		}

		private void SetState(ButtonState state)
		{
			// Every call restarts the 4-second cooldown, even when the state is unchanged, so any
			// press postpones Update's icon sync.
			m_StateCooldown = 4f;

			if (m_State != state)
			{
				m_State = state;

				switch (m_State)
				{
					case ButtonState.Accelerated:
						acceleratedMoveButtonIcon.overrideSprite = NRes.Get.sprites.GetObject("icons/empty1");
						break;

					case ButtonState.Normal:
						acceleratedMoveButtonIcon.overrideSprite = NRes.Get.sprites.GetObject("icons/speed21");
						break;
				}
			}
		}

		// MonoBehaviour's methods
		private void Update()
		{
			// противодейтвие ускорению в бою
			CheckCombat();

			// отменяем обновление из-за смены состояний
			if (m_StateCooldown > 0f)
			{
				// While the cooldown is positive the periodic sync below is skipped, but
				// CheckCombat above still runs every frame.
				m_StateCooldown -= Time.deltaTime;
				return;
			}

			// The sync runs at most every 0.5 s: at Time.time 10.2 it sets m_UpdateTime to 10.7.
			if (Time.time > m_UpdateTime)
			{
				m_UpdateTime = Time.time + 0.5f;

				var player = NetworkGame.Instance().Avatar;
				if (player != null)
				{
					// Only the icon is corrected here and Accelerate is not called, so this
					// follows acceleration changes made outside this button.
					if (!player.shiftPressed && m_State == ButtonState.Accelerated)
					{
						SetState(ButtonState.Normal);
					}
					else if (player.shiftPressed && m_State == ButtonState.Normal)
					{
						SetState(ButtonState.Accelerated);
					}
				}
			}
		}

		private void CheckCombat()
		{
			// The timer decrements and fires at or below zero, so the combat test runs about twice
			// a second, independent of the sync timer.
			if (m_CombatTimer > 0f)
				m_CombatTimer -= Time.deltaTime;

			if (m_CombatTimer <= 0f)
			{
				m_CombatTimer = 0.5f;
				var player = NetworkGame.Instance().Avatar;

				if (player == null)
					return;

				if (player.View == null)
					return;


				// Acceleration is forced off only while the button's own state is Accelerated; the
				// Accelerate call and the icon change happen together.
				if (m_State == ButtonState.Accelerated && player.target.inCombat)
				{
					player.Accelerate(false);
					SetState(ButtonState.Normal);
				}
			}
		}
	}
}
