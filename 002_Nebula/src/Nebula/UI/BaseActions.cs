/*
 * Manages a fixed array of action buttons that subclasses fill by index. SetButton shows a button,
 * makes it interactable, replaces its click handler and sets its label. Clear and DeactivateFrom
 * hide all buttons or those from a given index onward.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace Nebula.UI
{
	public class BaseActions : MonoBehaviour
	{
		public Button[] buttons;

		public virtual void Clear()
		{
			for (int i = 0; i < buttons.Length; i++)
			{
				if (buttons[i].gameObject.activeSelf)
				{
					buttons[i].gameObject.SetActive(false);
				}
			}
		}

		protected void SetButton(int index, string text, UnityAction action)
		{
			if (!buttons[index].gameObject.activeSelf)
			{
				buttons[index].gameObject.SetActive(true);
			}

			if (!buttons[index].interactable)
			{
				buttons[index].interactable = true;
			}

			// Earlier listeners are removed, so a reused button runs only the newest action.
			buttons[index].onClick.RemoveAllListeners();
			buttons[index].onClick.AddListener(action);

			var txt = buttons[index].GetComponentInChildren<Text>();
			if (txt)
			{
				txt.text = text;
			}
		}

		protected void DeactivateFrom(int index)
		{
			for (int i = index; i < buttons.Length; i++)
			{
				if (buttons[i].gameObject.activeSelf)
				{
					buttons[i].gameObject.SetActive(false);
				}
			}
		}
	}
}
