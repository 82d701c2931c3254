/*
 * Makes graphics on this object ignore raycasts by rejecting every hit location.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GraphicIgnoreRaycast : MonoBehaviour, ICanvasRaycastFilter {
	#region ICanvasRaycastFilter implementation

	public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera) {
		return false;
	}
	#endregion
}
