/*
 * Lives across scene loads and handles Escape. A first press opens the exit prompt under the
 * launcher or the main canvas. A second press within three seconds quits the application;
 * otherwise the prompt is destroyed when the timer runs out. The static thisObj marks an open
 * prompt and is cleared by the popup when it is destroyed.
 */
using UnityEngine;
using Game.Space;
using Nebula.UI;

public class ExitWindow : MonoBehaviour {
	public GameObject mWindow = null;
	float mTimer = 3.0f;
	public static GameObject thisObj = null;

	private void Start() {
		DontDestroyOnLoad(gameObject);
	}

	private void Update() {
		if(mWindow == null) {
			return;
		}
		if(thisObj == null) {
			if(Input.GetKeyDown(KeyCode.Escape)) {
				thisObj = Instantiate(mWindow);
				thisObj.SetActive(true);
				mTimer = 3.0f;
				if(Launcher.thisObj) {
					thisObj.transform.SetParent(Launcher.thisObj.transform, false);
				} else if(MainCanvas.Get) {
					thisObj.transform.SetParent(MainCanvas.Get.transform, false);
				}
			}
		} else {
			if(Input.GetKeyDown(KeyCode.Escape)) {
				Debug.LogError("exit");
				Application.Quit();
				return;
			}
			if(mTimer > 0.0f) {
				mTimer -= Time.deltaTime;
			} else {
				Destroy(thisObj);
			}
		}
	}

	private void OnDestroy() {
	}
}
