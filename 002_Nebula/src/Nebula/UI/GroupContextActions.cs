/*
 * Builds a group member's context menu of up to three buttons, with their handlers kept in
 * mActions. SetupMemberActions picks the layout from whether the selected character leads the
 * group and whether the member is that character. Anyone can exit for themselves, and a leader can
 * promote or kick others. Each action calls the character-select game, then closes the member
 * view's menu.
 */
using System;
using Nebula.Client;
using Nebula.Client.Groups;
using Nebula.Mmo.Games;
using UnityEngine;
using UnityEngine.UI;

namespace Nebula.UI
{
	public class GroupContextActions : MonoBehaviour
	{
		public Button[] buttons;
		public GroupMemberView memberView;
		private GroupMember mMember;
		/// <summary>
		/// One handler per button index; slots whose buttons get hidden keep any handler from an
		/// earlier setup.
		/// </summary>
		private Action[] mActions = new Action[3];

		public void SetupMemberActions(GroupMember member)
		{
			// Stored because the leader actions read mMember.characterID when clicked, not when
			// built.
			mMember = member;
			if (ILeader())
			{
				SetupForILeader();
			}
			else
			{
				SetupForINotLeader();
			}
		}

		private void SetupForILeader()
		{
			if (IsMe())
			{
				ActivateButtons(0);
				DeactivateButtons(1, 2);
				SetButtonText(0, HudUtils.instance.mStrGroupExit);

				mActions[0] = () =>
				{
					Debug.Log("Exit group".Color("blue"));
					SelectCharacterGame.Instance().ExitGroup();
					memberView.CloseContextMenu();
				};
			}
			else
			{
				ActivateButtons(0, 1);
				DeactivateButtons(2);
				SetButtonText(0, HudUtils.instance.mStrGroupMakeLeader);
				SetButtonText(1, HudUtils.instance.mStrGroupDeleteMember);

				mActions[0] = () =>
				{
					Debug.Log("Promote leader".Color("blue"));
					SelectCharacterGame.Instance().SetGroupLeader(mMember.characterID);
					memberView.CloseContextMenu();
				};

				mActions[1] = () =>
				{
					Debug.Log("Delete member from group".Color("blue"));
					SelectCharacterGame.Instance().KickFromGroup(mMember.characterID);
					memberView.CloseContextMenu();
				};
			}
		}

		private void SetupForINotLeader()
		{
			if (IsMe())
			{
				ActivateButtons(0);
				DeactivateButtons(1, 2);
				SetButtonText(0, HudUtils.instance.mStrGroupExit);

				mActions[0] = () =>
				{
					Debug.Log("Exit group".Color("blue"));
					SelectCharacterGame.Instance().ExitGroup();
					memberView.CloseContextMenu();
				};
			}
			else
			{
				// A non-leader has no actions for other members, so every button is hidden and the
				// menu closes at once.
				DeactivateButtons(0, 1, 2);
				memberView.CloseContextMenu();
			}
		}

		private bool IsMe()
		{
			return SelectCharacterGame.Instance().PlayerCharacters.SelectedCharacterId == mMember.characterID;
		}

		private bool ILeader()
		{
			// Needs GameData to hold a group with a leader; compares the selected character's id
			// with the leader's.
			return SelectCharacterGame.Instance().PlayerCharacters.SelectedCharacterId == GameData.instance.group.leader.characterID;
		}

		/// <summary>
		/// Only buttons whose state differs are switched; indices must lie within the buttons
		/// array.
		/// </summary>
		private void ActivateButtons(params int[] indices)
		{
			foreach (int i in indices)
			{
				if (buttons[i].gameObject.activeSelf == false)
				{
					buttons[i].gameObject.SetActive(true);
				}
			}
		}

		private void DeactivateButtons(params int[] indices)
		{
			foreach (int i in indices)
			{
				if (buttons[i].gameObject.activeSelf == true)
				{
					buttons[i].gameObject.SetActive(false);
				}
			}
		}

		private void SetButtonText(int index, string text)
		{
			buttons[index].GetComponentInChildren<Text>().text = text;
		}

		/// <summary>
		/// The null check lets a button with no assigned action do nothing instead of throwing.
		/// </summary>
		public void OnButton0()
		{
			if (mActions[0] != null)
			{
				mActions[0]();
			}
		}

		public void OnButton1()
		{
			if (mActions[1] != null)
			{
				mActions[1]();
			}
		}

		public void OnButton2()
		{
			if (mActions[2] != null)
			{
				mActions[2]();
			}
		}
	}
}
