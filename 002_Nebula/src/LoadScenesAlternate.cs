/*
 * Queues scene names and loads them one after another with Unity's async level loading, keeping a
 * loading screen on top until the queue is empty. Load puts the intermediate "LoadScene" first
 * when the queue is empty and starts the first load. Each OnLevelWasLoaded then removes the
 * finished scene and starts a coroutine that either loads the next queued scene or finalizes. The
 * static queue and loadingStarted flag are shared by all instances, while queueLocked keeps one
 * instance's coroutines from overlapping.
 */
using System.Collections;
using System.Collections.Generic;
using Game.Space;
using Nebula;
using Nebula.Mmo.Objects;
using Nebula.UI;
using Nebula.Unity;
using UnityEngine;

public class LoadScenesAlternate : MonoBehaviour
{
	/// <summary>
	/// Scene names in load order; the front entry is loaded next, and finished scenes are removed
	/// by name.
	/// </summary>
	private static readonly ArrayList queuedScenes = new ArrayList();

	/// <summary>
	/// Set by the first Load and cleared only when finalization finds the queue empty; while it is
	/// set, Load only enqueues.
	/// </summary>
	private static bool loadingStarted = false;

	private static readonly List<string> angarScenes;

	private bool queueLocked;

	static LoadScenesAlternate()
	{
		List<string> list = new List<string>();
		list.Add("HAngar");
		list.Add("BAngar");
		list.Add("CAngar");
		angarScenes = list;
	}

	/// <summary>
	/// Example: Load("BAngar") on an empty queue makes it ["LoadScene", "BAngar"] and starts
	/// loading "LoadScene"; a second call during loading only appends.
	/// </summary>
	public static void Load(string scene)
	{
		string firstScene = scene;
		if (queuedScenes.Count == 0)
		{
			queuedScenes.Add((object)"LoadScene");
			firstScene = "LoadScene";
		}
		queuedScenes.Add((object)scene);
		if (!loadingStarted)
		{
			loadingStarted = true;
			LoadScenes.CreateLoadingScreen();
			Application.LoadLevelAsync(firstScene);
		}
	}

	/// <summary>
	/// Removes only the first entry whose text matches; a name that is not queued leaves the queue
	/// unchanged.
	/// </summary>
	private void RemoveSceneFromQueue(string scene)
	{
		int index = -1;
		for (int i = 0; i < queuedScenes.Count; i++)
		{
			if (queuedScenes[i].ToString() == scene)
			{
				index = i;
				break;
			}
		}
		if (index >= 0)
		{
			queuedScenes.RemoveAt(index);
		}
	}

	private bool hasQueuedScenes
	{
		get
		{
			return queuedScenes.Count > 0;
		}
	}

	private void OnLevelWasLoaded(int level)
	{
		string loadedLevelName = Application.loadedLevelName;
		// Level loads that happen outside this queue are ignored.
		if (loadingStarted)
		{
			RemoveSceneFromQueue(loadedLevelName);
			if (hasQueuedScenes)
			{
				this.StartCoroutine(CorLoadNextScene());
			}
			else
			{
				this.StartCoroutine(CorFinalize(loadedLevelName));
			}
		}
	}

	private IEnumerator CorLoadNextScene()
	{
		// Polls at least once, then keeps waiting while another coroutine holds the lock, so two
		// loads never run at once.
		do
		{
			yield return new WaitForSeconds(0.2f);
		}
		while (queueLocked);
		queueLocked = true;
		// Leaving the intermediate scene is where NRes is cleared and unused assets are unloaded,
		// before the next scene loads.
		if (Application.loadedLevelName == "LoadScene")
		{
			Debug.Log((object)"start unloading resources.....".Color("red"));
			Singleton<NRes>.Get.Clear();
			AsyncOperation unloadOperation = Resources.UnloadUnusedAssets();
			while (!unloadOperation.isDone)
			{
				yield return (object)new WaitForEndOfFrame();
			}
		}
		string scene = queuedScenes[0].ToString();
		Debug.Log((object)("load " + scene));
		AsyncOperation loadOperation = Application.LoadLevelAsync(scene);
		while (!loadOperation.isDone)
		{
			yield return (object)new WaitForEndOfFrame();
		}
		// The lock is held until camera setup ends; the finalize coroutine started by this scene's
		// own OnLevelWasLoaded waits for it.
		yield return this.StartCoroutine(CorWaitPlayer(scene));
		queueLocked = false;
	}

	private IEnumerator CorFinalize(string scene)
	{
		while (queueLocked)
		{
			yield return new WaitForSeconds(0.2f);
		}
		Debug.Log((object)("finalize: " + scene));
		yield return this.StartCoroutine(CorWaitPlayer(scene));
		if (hasQueuedScenes)
		{
			this.StartCoroutine(CorLoadNextScene());
		}
		else
		{
			// A one-second grace period lets a Load arriving just after the last scene be picked
			// up before the loading screen goes away.
			yield return new WaitForSeconds(1f);
			if (hasQueuedScenes)
			{
				this.StartCoroutine(CorLoadNextScene());
			}
			else
			{
				if ((bool)Singleton<MainCanvas>.Get && (bool)Singleton<MainCanvas>.Get.mLoadingScene)
				{
					Object.Destroy((Object)Singleton<MainCanvas>.Get.mLoadingScene);
					AdsManager.ShowAds(false);
					if (scene != "select_character" && UserSettings.instance.isFirstRun)
					{
						Singleton<MainCanvas>.Get.StartCoroutine(FirstRun.CheckIfIsFirstRunRequest());
					}
				}
				loadingStarted = false;
				InputManager.mTouchsIsActive = true;
			}
		}
	}

	private void Update()
	{
		// Keeps the loading screen as the main canvas's last child, which Unity UI draws above its
		// siblings.
		if (loadingStarted && (bool)Singleton<MainCanvas>.Get && !((Object)Singleton<MainCanvas>.Get.mLoadingScene == (Object)null) && Singleton<MainCanvas>.Get.mLoadingScene.transform.GetSiblingIndex() != Singleton<MainCanvas>.Get.transform.childCount - 1)
		{
			Singleton<MainCanvas>.Get.mLoadingScene.transform.SetAsLastSibling();
		}
	}

	private IEnumerator CorWaitPlayer(string scene)
	{
		// Only game scenes get the two-second wait; afterwards SU_SpaceSceneCamera is given the
		// Camera on the MouseOrbitRotateZoom object, if both exist.
		if (IsGameScene(scene))
		{
			yield return new WaitForSeconds(2f);
		}
		if ((bool)Singleton<SU_SpaceSceneCamera>.Get)
		{
			MouseOrbitRotateZoom cam = Object.FindObjectOfType<MouseOrbitRotateZoom>();
			if ((bool)cam)
			{
				Singleton<SU_SpaceSceneCamera>.Get.SetCamera(cam.transform.GetComponent<Camera>());
			}
			else
				Debug.Log((object)"no mouse camera");
		}
		else
			Debug.Log((object)"no camera.....");
	}

	private bool noPlayer
	{
		get
		{
			return (Object)Object.FindObjectOfType<MyPlayerSpaceObject>() == (Object)null;
		}
	}

	private bool waitForEnterToStation
	{
		get
		{
			return (Object)Singleton<MmoEngine>.Get != (Object)null && Singleton<MmoEngine>.Get.startAtStation;
		}
	}

	public static bool IsGameScene(string scene)
	{
		// "LoadScene" also counts, since only "select_character" and the three hangar names are
		// excluded.
		return scene != "select_character" && !IsAngarScene(scene);
	}

	public static bool IsAngarScene(string scene)
	{
		return angarScenes.Contains(scene);
	}
}
