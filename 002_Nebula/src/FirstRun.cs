/*
 * Asks a remote endpoint whether first-run handling applies. If there is no error and the response
 * contains "true", the first-run panel is shown. CheckIfIsFirstRunRequest is a coroutine, so a
 * caller has to start it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Nebula.Unity;
using Game.Space;
using Nebula.UI;

public class FirstRun : MonoBehaviour {
	private static string verificationURL = "https://www.server.example/checkFirstRun.php";

	public static IEnumerator CheckIfIsFirstRunRequest()
	{
		WWW www = new WWW(verificationURL);
		yield return www;
		while(!www.isDone) {
			yield return new WaitForEndOfFrame();
		}

		if(www.error == null && www.text.Contains("true")) {
			CheckIfIsFirstRun();
		}
	}

	static void CheckIfIsFirstRun()
	{
		UserSettings userSettings  = UserSettings.instance;
		// The setting is cleared before showing, and an existing panel blocks a second one, so the
		// panel appears at most once per user.
		if(userSettings.isFirstRun && MainCanvas.Get.Exists(Nebula.UI.CanvasPanelType.FirstRun) == false) {
			userSettings.SetNotFirstRun();
			MainCanvas.Get.Show(Nebula.UI.CanvasPanelType.FirstRun);
		}
	}

	public void OnClose() {
		if (MainCanvas.Get.Exists(Nebula.UI.CanvasPanelType.FirstRun)) {
			MainCanvas.Get.Destroy(Nebula.UI.CanvasPanelType.FirstRun);
		}
	}
}
