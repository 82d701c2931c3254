/*
 * Drives the launcher screen. On start it initializes ads, stores itself in a static reference,
 * and then either shows a UI-mode selector or goes straight to LauncherStart. LauncherStart builds
 * the portrait or landscape news view and runs two coroutines. One polls network reachability
 * every frame to toggle the offline notice and the play button. The other posts the language to a
 * news endpoint and raises a news-received event with the parsed result. As a Photon peer listener
 * it sends a login operation once connected, and LoadMap swaps the news view for a loading
 * indicator before loading the map scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Nebula;
using Nebula.UI;
using Nebula.Client.News;
using Nebula.Unity;
using Nebula.Client;
using ExitGames.Client.Photon;
using System.Collections.Generic;

using Common;
using StatusCode = ExitGames.Client.Photon.StatusCode;


public class Launcher : MonoBehaviour, IPhotonPeerListener {

	public GameObject loadingCircle;
	public static GameObject thisObj = null;
	public GameObject selectUIModePrefab;

	int mOutgoingOperationsCount = 0;
	GameObject serviceText;
	NewsView mNews;
	string newsUrl = "https://news.example/get_news.php";

	public News news { get; private set;}

	IEnumerator CheckConnection() {
		while (true) {
			
			// Cellular and LAN both count as online: the offline notice is hidden and the play
			// button is enabled.
			if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork
				|| Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork) {
				if (serviceText != null) {
					serviceText.gameObject.SetActive(false);
				}
				if (mNews) {
					mNews.EnablePlayButton();
				}
			}
			if (Application.internetReachability == NetworkReachability.NotReachable) {
				if (serviceText != null) {
					serviceText.gameObject.SetActive(true);
				}
				if (mNews) {
					mNews.DisablePlayButton();
				}
			}

			// Re-checks once per frame for as long as this object lives.
			yield return new WaitForEndOfFrame();
		}
	}
		
	void Start () {
		AdsManager.Init();
		thisObj = gameObject;
		CheckUIMode();
	}

	void OnDestroy() {
		thisObj = null;
	}

	void CheckUIMode() {
		// When the kIsPortraitMode setting is absent, the selector prefab is parented under this
		// object and LauncherStart is not called from here.
		if (!UserSettings.Exists("kIsPortraitMode")) {
			var selector = GameObject.Instantiate<GameObject>(selectUIModePrefab);
			selector.transform.SetParent(transform, false);
		}
		else {
			LauncherStart();
		}
	}

	public void LauncherStart() {
		var userSettings = UserSettings.instance;
		CreateNewsView(userSettings.isPortaitMode);
		serviceText = SpaceExtensions.GetChildrenWithName(gameObject, "ServiceOff");
		// This must be created before RequestNewsViaHttp starts, because the response is parsed
		// into it.
		news = new News();
		StartCoroutine(CheckConnection());
		StartCoroutine(RequestNewsViaHttp());
	}

	IEnumerator RequestNewsViaHttp() {
		WWWForm form = new WWWForm();
		form.AddField("lang", lang);
		WWW www = new WWW(newsUrl, form);

		// Yielding the WWW object suspends the coroutine until the request finishes; the isDone
		// loop that follows waits again, frame by frame.
		yield return www;
		while(!www.isDone) {
			yield return new WaitForEndOfFrame();
		}

		if(www.error != null) {
			Debug.LogError(www.error);
		}
		else {
			news.FromJson(www.text);
			Debug.Log("news from http".Color("brown"));
			foreach(var item in news.entries) {
				Debug.Log(item.Value.message);
			}

			Nebula.Events.EvtNewsReceived(news);
		}
	}

	void CreateNewsView(bool isPortrait) {
		string url = string.Empty;
		if(isPortrait) {
			url = "Prefabs/UI/Portrait/NewsViewPortrait";
		}
		else {
			url = "Prefabs/UI/NewsView";
		}
		var prefab = Resources.Load<GameObject>(url);
		var go = Instantiate<GameObject>(prefab);
		go.transform.SetParent(this.transform, false);
		mNews = go.GetComponent<NewsView>();
	}
	#region Comminication
	public void DebugReturn(DebugLevel level, string message)
	{
		Debug.LogFormat("DebugReturn(): level = {0}, message = {1}", level, message);
	}

	public void OnEvent(EventData eventData)
	{
		Debug.LogFormat("event received");
	}

	public void OnOperationResponse(OperationResponse operationResponse)
	{
	}

	public void OnStatusChanged(StatusCode statusCode)
	{
		// Login is sent only on the Connect status, and it carries the current language.
		if(statusCode == StatusCode.Connect) {
			var code = Common.OperationCode.Login;
			var parameters = new Dictionary<byte, object>();
			parameters.Add((byte)ParameterCode.Language, lang);
			SendOperation(code, parameters);
		}
	}

	string lang {
		get { 
			var settings = UserSettings.instance;
			if(settings != null) {
				return settings.language;
			}
			else {
				// With no settings instance, the system language decides: Russian gives "ru" and
				// anything else gives "en".
				return Application.systemLanguage == SystemLanguage.Russian ? "ru" : "en";
			}
		}
	}

	public void SendOperation(Common.OperationCode code, Dictionary<byte, object> parameters)
	{		
	}


	#endregion

	public void Disconnect() {
	}

	public void LoadMap() {
		Disconnect();
		StartCoroutine(CorLoadMap());
	}

	IEnumerator CorLoadMap () {
		var obj = GameObject.FindObjectOfType<NewsView>();
		if(obj) {
			obj.DeactivateSelf();
			loadingCircle.ActivateSelf();
		}
		// Keeps the loading indicator on screen for 0.3 s before the scene load begins.
		yield return new WaitForSeconds(0.3f);
		Application.LoadLevel("MAP");
	}
}
