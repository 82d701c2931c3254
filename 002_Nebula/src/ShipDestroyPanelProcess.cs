using UnityEngine;
using Game.Space;
using Nebula;
using Nebula.UI;

/// <summary>
/// Ship destroy panel process.
/// </summary>
public class ShipDestroyPanelProcess : MonoBehaviour 
{
	/// <summary>
	/// Raises the ok button event.
	/// </summary>
	public void OkButton()
	{
		// Exits first, then closes this panel.
		MmoEngine.Get.ExitMenu();

		MainCanvas.Get.Destroy(CanvasPanelType.ShipDestroyView);
	}

	/// <summary>
	/// Raises the respawn button event.
	/// </summary>
	public void OnRespawnButton()
	{
		// No answer is awaited. The panel closes as soon as the request is sent.
		NRPC.Respawn();
		MainCanvas.Get.Destroy(CanvasPanelType.ShipDestroyView);
	}
}
