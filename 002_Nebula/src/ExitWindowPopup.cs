/*
 * Fills the exit prompt text, keeps the prompt drawn above its siblings, and clears
 * ExitWindow.thisObj on destroy.
 */
using UnityEngine;
using UnityEngine.UI;
using Nebula.Resources;

public class ExitWindowPopup : MonoBehaviour {
	public Text mText;

	private void Start() {
		mText.text = DataResources.GetLauncherString("ExitWindow");
	}

	private void Update() {
		if(transform.GetSiblingIndex() != transform.parent.childCount - 1) {
			transform.SetAsLastSibling();
		}
	}

	private void OnDestroy() {
		ExitWindow.thisObj = null;
	}
}
