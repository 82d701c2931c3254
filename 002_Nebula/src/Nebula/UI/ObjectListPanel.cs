/*
 * Modal panel holding a type-selection subpanel and a list subpanel. The close button or Escape
 * destroys it through MainCanvas. ToggleType switches back from the list to type selection.
 */
using UnityEngine;
using Game.Space;
using UnityEngine.UI;

namespace Nebula.UI
{
	public class ObjectListPanel : BaseView, IModalView
	{
		public GameObject typePanel;
		public GameObject listPanel;
		public Button closeButton;
		
		void OnEnable()
		{
			// Old listeners are removed first, so enabling the panel again does not add a second
			// close handler.
			closeButton.onClick.RemoveAllListeners();
			closeButton.onClick.AddListener(OnCloseButton);
		}
		
		void OnCloseButton()
		{
			MainCanvas.Get.Destroy(CanvasPanelType.ObjectListPanel);
		}

		public override void Setup (object objData)
		{
			base.Setup (objData);
		}

		public void ToggleType()
		{
			if(typePanel != null)
			{
				typePanel.ActivateSelf();
			}
			if(listPanel != null)
			{
				listPanel.DeactivateSelf();
			}
		}

		public void OnCommand(Nebula.Keyboard.KeyboardCommand command)
		{
			if(command.code == KeyCode.Escape)
			{
				OnCloseButton();
			}
		}
	}
}
