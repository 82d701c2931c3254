/*
 * Root UI canvas for the game, kept alive across scene loads as a single instance. It creates a
 * CanvasUIManager and routes every panel show, destroy, lookup and toggle through it. It also
 * reacts to global game events by opening or closing panels and adding lines to the log view. For
 * context menus, a newly chosen target that is out of reach is remembered, and Update polls the
 * distance every 2.4 seconds until the pie menu can open. Event handlers are attached in OnEnable
 * and detached in OnDisable, and Start builds the log view, HUD actions and context tips after the
 * manager is set up.
 */
using UnityEngine;
using System.Collections.Generic;
using Nebula.Mmo.Items;
using Nebula.Mmo.Games;
using Nebula.UI;
using Nebula;
using Game.Space;
using Debug = UnityEngine.Debug;
using Nebula.Keyboard;
using Game.GameLoad;
using UnityEngine.UI;
using Nebula.Unity;
using Nebula.Client.Inventory;
using Nebula.Test;
namespace Nebula.UI;

public class MainCanvas : Singleton<MainCanvas>, IUICanvas, IManagedSingleton { 

    public LogView logView;
	public GameObject actionProgressLayout;
	public Text versionText;

    private RectTransform objectScreenPanel;
    private Canvas canvas;
    public RttViewer rttViewer;
	private GameObject mHudActions;
    public GameObject mAdditionalCanvasView;
	public GameObject mLoadingScene;
    private CanvasUIManager mUIMgr;
    /// <summary>
    /// Set together with mWaitItem when a target has menu actions but is too far away; cleared by
    /// ResetWaitItem.
    /// </summary>
    private bool mWaitTargetDistance = false;
    private Item mWaitItem = null;
    /// <summary>
    /// Seconds left until the next range check in Update; it is reset to 2.4 each time it runs out.
    /// </summary>
    private float mContextMenuTimer = 2.4f;

    readonly HudUtils mHudUtils = new HudUtils();
    
    public MmoEngine engine {
        get;
        private set;
    }

    public bool uiPreloaded {
        get;
        private set;
    }

	public HudActions hud {
		get;
		private set;
	}

    void Awake() {
        // A second canvas that fails TryAwake destroys its own GameObject, so only the accepted
        // instance keeps a manager and survives scene loads.
        if (SingletonManager.TryAwake(this)) {
            uiPreloaded = true;
            Debug.Log("Awake on canvas".Color("yellow"));
            if (mUIMgr == null) {
                mUIMgr = CanvasUIManager.Create(this, UserSettings.instance.isPortaitMode);
            }
            DontDestroyOnLoad(gameObject); 
        } else {
            Destroy(gameObject);
        }
    }

    void CreateContextTips() {
        // The portrait or landscape prefab is chosen from the user setting. Passing false to
        // SetParent keeps the prefab's local layout instead of its world position.
        GameObject tipsPrefab = null;
        if(UserSettings.instance.isPortaitMode) {
            tipsPrefab = NRes.Get.prefabs.Get("Prefabs/UI/Portrait/ContextTipsPortrait");
        } else {
            tipsPrefab = NRes.Get.prefabs.Get("Prefabs/UI/ContextTips");
        }
        GameObject view = GameObject.Instantiate(tipsPrefab) as GameObject;
        view.transform.SetParent(mAdditionalCanvasView.transform, false);
    }
    static List<int> ignoredUIObjects = new List<int>();
	
    private CanvasUIManager uiMgr {
        // Creates the manager on first access, so callers get a manager even if they run before
        // Awake.
        get {
            if(mUIMgr == null) {
                mUIMgr = CanvasUIManager.Create(this, UserSettings.instance.isPortaitMode);
            }
            return mUIMgr;
        }
    }

    void Start () {
        engine = MmoEngine.Get;
        ScreenUtils.SetupOrientation(UserSettings.instance.isPortaitMode);
        mHudUtils.LoadResources();
        canvas = GetComponent<Canvas>();
        // Setup runs before the GetMiscPrefab calls below, which are served by the same manager.
        uiMgr.Setup();
        uiPreloaded = true;
		GameObject logView = Instantiate(MainCanvas.Get.GetMiscPrefab("LogView")) as GameObject;
        logView.transform.SetParent(transform, false);
        if(logView != null) {
            this.logView = logView.GetComponent<LogView>();
        }
		mHudActions = Instantiate(MainCanvas.Get.GetMiscPrefab("HudActions")) as GameObject;
		mHudActions.transform.SetParent(transform, false);
		hud = mHudActions.GetComponentInChildren<HudActions>();
        // The panel is looked up by child name, so renaming "ObjectScreenPanel" in the hierarchy
        // breaks ObjectScreenPanel() and DisableUI.
        objectScreenPanel = gameObject.GetChildrenWithName("ObjectScreenPanel").GetComponent<RectTransform>();
        Show(CanvasPanelType.BuffsView);
        UpdateVersionText();
        CreateContextTips();
    }

    void OnEnable() {
        Events.GameStateChanged += Events_GameStateChanged;
        Events.GameBehaviourChanged += Events_GameBehaviourChanged;
        Events.CreditsAdded += Events_CreditsAdded;
        Events.ExpAdded += Events_ExpAdded;
        Events.TargetUpdated += Events_TargetUpdated;
		Events.TargetSetted += Events_TargetSetted;
		Events.MapToggled += Events_MapToggled;
        Events.NewRaceCommanderElected += Events_NewRaceCommanderElected;
        UnityEvents.PvpPointsUpdated += UnityEvents_PvpPointsUpdated;
    }

    void OnDisable() {
        Events.GameStateChanged -= Events_GameStateChanged;
        Events.GameBehaviourChanged -= Events_GameBehaviourChanged;
        Events.CreditsAdded -= Events_CreditsAdded;
        Events.ExpAdded -= Events_ExpAdded;
        Events.TargetUpdated -= Events_TargetUpdated;
        Events.TargetSetted -= Events_TargetSetted;
		Events.MapToggled -= Events_MapToggled;
        Events.NewRaceCommanderElected -= Events_NewRaceCommanderElected;
        UnityEvents.PvpPointsUpdated -= UnityEvents_PvpPointsUpdated;
    }

    void Update() {
        // The timer counts down by frame time, so the check runs about every 2.4 s regardless of
        // frame rate, for example once per roughly 144 frames at 60 fps.
        mContextMenuTimer-=Time.deltaTime;
        if (mContextMenuTimer < 0) {
            mContextMenuTimer = 2.4f;
            //проверка находимся в зоне действия интересующего нас объекта
            MyItem player = NetworkGame.Instance().Avatar;
            if(player != null && player.Target.HasTarget) {
                CheckTargetItemDistance(player);
            }
        }
    }

	public void UpdateVersionText()
	{
        // The text is filled only on the "MAP" scene, with "v" plus the compatible server version,
        // or empty when none is known. On any other scene it is hidden.
        if (MmoEngine.Get) {
            if (Application.loadedLevelName == "MAP")
            {
                if (MmoEngine.Get && MmoEngine.Get.compatibleServerVersion != null)
                {
                    versionText.ActivateSelf().text = string.Format("v{0}", MmoEngine.Get.compatibleServerVersion.ToString());
                }
                else
                {
                    versionText.ActivateSelf().text = string.Empty;
                }
            }
            else
            {
                versionText.DeactivateSelf();
            }
        }
	}

    public static bool ObjectIconsEnabled() {
            return true;
    }

    void UnityEvents_PvpPointsUpdated (int oldCount, int pvpPoints) {
        // Only gains are logged. For example, going from 10 to 15 logs 5, while a drop or no
        // change logs nothing.
        if (!logView) return;
        var pvpDiff = pvpPoints - oldCount;
        if (pvpDiff > 0) {
            logView.Add(logView.formatter.FormatPvpPointsReceived(pvpDiff));
        }
    }

    void Events_MapToggled(bool visible) {
		Debug.Log(string.Format("map toggle = {0}", visible).Color("green"));
        if (MmoEngine.Get.ActiveGame == GameType.Game) {
			GameObject controlHud = null;
			// Map handling applies only while the world is entered. Opening the map clears the
			// target, blocks touches and removes the target, chat, info and hub panels. Closing it
			// restores touches, chat and player info.
			if (NetworkGame.Instance().CurrentStrategy == GameState.NebulaGameWorldEntered) {
                if(visible){
                    //если цель была - удалим
                    if(NetworkGame.Instance().Avatar!=null && NetworkGame.Instance().Avatar.Target.HasTarget) {
                        NetworkGame.Instance().Avatar.ResetTarget();
                    }
                    InputManager.mTouchsIsActive = false;
					Destroy(CanvasPanelType.PieMenu);
					controlHud = null;
					controlHud = GetView(CanvasPanelType.ControlHUDView);
					// The control HUD is deactivated rather than destroyed, so the same instance
					// can be reactivated when the map closes.
					if(controlHud != null) {
						controlHud.SetActive(false);
					}
                    Destroy(CanvasPanelType.TargetObjectView);
                    Destroy(CanvasPanelType.ChatView);
                    Destroy(CanvasPanelType.PlayerInfo);
                    Destroy(CanvasPanelType.PanelHub);
                }
                else {
                    InputManager.mTouchsIsActive = true;
                    Show(CanvasPanelType.ChatView);
                    Show(CanvasPanelType.PlayerInfo);
					controlHud = null;
					controlHud = GetView(CanvasPanelType.ControlHUDView);
					if(controlHud != null) {
						controlHud.SetActive(true);
					}                    
                }
            }
        }
    }

    void Events_TargetUpdated(bool hasTarget) {
		if (MmoEngine.Get.ActiveGame == GameType.Game && NetworkGame.Instance().CurrentStrategy == GameState.NebulaGameWorldEntered) {
		    MyItem myItem = NetworkGame.Instance().Avatar;
		    // An existing target panel is refreshed only when its itemID differs from the current
		    // target, and an absent one is created with the target item. Either path returns
		    // early. Every other case falls through and removes the target panel.
		    if (myItem != null && myItem.View && hasTarget) {
				if (Exists(CanvasPanelType.TargetObjectView))
				{
					if (myItem.Target.targetItem != null) {
						TargetInfoView infoView = GetView(CanvasPanelType.TargetObjectView).GetComponent<TargetInfoView>();
						if (infoView.itemID != myItem.Target.TargetId) {
							GetView(CanvasPanelType.TargetObjectView).GetComponent<TargetInfoView>().SetItem(myItem.Target.targetItem);
						}
						return;
					}
				}
				else if (myItem.Target.targetItem != null) {
					Show(CanvasPanelType.TargetObjectView, myItem.Target.targetItem);
					return;
				}
			}
		}
		if (Exists(CanvasPanelType.TargetObjectView))
		{
			Destroy(CanvasPanelType.TargetObjectView);
		}
        // Losing the target also closes any open pie menu.
        if (!hasTarget) {
            if(Exists(CanvasPanelType.PieMenu)) {
                Destroy(CanvasPanelType.PieMenu);
            }
        }
	}

    public string singletonName {
        get {
            return "maincanvas";
        }
    }

    public GameObject actionProgressParent {
        get { return actionProgressLayout; }
    }
    public Transform myTransform {
        get { return transform; }
    }
    public HudUtils hudUtils {get{return mHudUtils;}}

    private void ResetWaitItem() {
        mWaitTargetDistance = false;
        mWaitItem = null;
        Debug.Log("reset wait target item".Color("orange"));
    }

    private void CheckTargetItemDistance(MyItem player) {
        // Once reset, mWaitTargetDistance is false, so the block below is skipped.
        if(!player.View) {
            ResetWaitItem();
        }
        if(mWaitTargetDistance) {
            if(!mWaitItem.View) {
                ResetWaitItem();
                return;
            }
            // The menu opens only if the remembered item is still the current target and is within
            // ContextMenuButton.GetActionDistance. The wait is then cleared so the menu is not
            // reopened on later ticks. A changed target drops the wait.
            if(mWaitItem.Id == player.Target.targetItem.Id) {
                float distance = Vector3.Distance(player.View.transform.position, mWaitItem.View.transform.position);
                if(distance<=ContextMenuButton.GetActionDistance(mWaitItem)) {
                    Show(CanvasPanelType.PieMenu);
                    ResetWaitItem();
                }
            } else {
                ResetWaitItem();
            }
        }
    }

    void Events_TargetSetted() {
        Debug.Log("MainCanvas->Event Target Setted: called".Color("orange"));
        MyItem player = G.PlayerItem;
        if (player == null) {
            if(Exists(CanvasPanelType.PieMenu)) {
                Destroy(CanvasPanelType.PieMenu);
            }
            return;
        }
        // The checks run in order: no player, then no usable target or missing views, then no
        // actions, then distance. Each failure closes the pie menu. For example, with an action
        // distance of 10 and a distance of 14, the target is remembered, and Update later opens
        // the menu once the distance falls to 10 or less.
        if(!player.Target.HasTarget || player.Target.targetItem == null
            || !player.ExistsView || !player.Target.targetItem.View) {
            Debug.Log("MainCanvas->Event Target Setted: Player don't has target and Wait Item Resetted".Color("orange"));
            ResetWaitItem();
            if(Exists(CanvasPanelType.PieMenu)) {
                Destroy(CanvasPanelType.PieMenu);
            }
            return;
        }

        Item targetItem = player.Target.targetItem;
        int actionCount =  ContextMenuButton.GetActionCount(targetItem);
        if(actionCount == 0) {
            ResetWaitItem();
            Debug.Log("MainCanvas->Event Target Setted: wait item resetted by zero count actions".Color("orange"));
            if(Exists(CanvasPanelType.PieMenu)) {
                Destroy(CanvasPanelType.PieMenu);
            }
            return;
        }
        float distance = Vector3.Distance(player.View.transform.position, targetItem.View.transform.position);
        if(distance > ContextMenuButton.GetActionDistance(targetItem)) {
            mWaitTargetDistance = true;
            mWaitItem = targetItem;
            Debug.Log("MainCanvas->Event Target Setted: set wait target item".Color("orange"));
            if(Exists(CanvasPanelType.PieMenu)) {
                Destroy(CanvasPanelType.PieMenu);
            }
        } else {
            Debug.Log("MainCanvas->Event Target Setted: show pie menu".Color("orange"));
            // Within range, the menu is shown only when the user setting enables it.
            if(MmoEngine.Get.userSettings.piemenuEnabled) {
                Show(CanvasPanelType.PieMenu);
            } else {
                if(Exists(CanvasPanelType.PieMenu)) {
                    Destroy(CanvasPanelType.PieMenu);
                }
            }
        }
    }

    void Events_GameBehaviourChanged(GameType gameType, GameState gameState) {
        // The login panel exists only in the Login game while LoginConnected; any other pair
        // removes it.
        if (gameType == GameType.Login && gameState == GameState.LoginConnected) {
            Show(CanvasPanelType.LoginView);
        } else {
            Destroy(CanvasPanelType.LoginView);
        }
        // A disconnect from the game closes both the map controller and the map panel.
        if (gameType == GameType.Game && gameState == GameState.NebulaGameDisconnected) {
            if(MapController.MapExist()) {
                MapController.Hide();
            }
            if (Exists(CanvasPanelType.MapView)) {
                Destroy(CanvasPanelType.MapView);
            }
        }
    }
    

    void Events_GameStateChanged(GameState oldState, GameState newState) {
        Debug.Log(string.Format("State Changed EVENT = {0}", newState).Color("orange"));

        // Entering the world or the workshop shows player info, control HUD and log and starts the
        // RTT viewer. Any other state stops the viewer, removes all managed views and hides the
        // log.
        if (newState == GameState.NebulaGameWorldEntered || 
            newState == GameState.NebulaGameWorkshopEntered) {
                Show(CanvasPanelType.PlayerInfo);
                Show(CanvasPanelType.ControlHUDView);
            logView.Show();
            rttViewer.Begin();
            // The character level from SelectCharacterGame is passed to RateApp so it can decide
            // whether to prompt.
            RateApp.CheckIfNeedShow(SelectCharacterGame.characterLevel);
        } else {
            rttViewer.End();
            Destroy(CanvasPanelType.PlayerInfo);
            DestoyExistingViews();
            logView.Hide();
            rttViewer.End();
        }
    }

    void Events_CreditsAdded(int credits) {
        logView.Add(logView.formatter.FormatCredits(credits));
    }

    void Events_ExpAdded(int exp) {
        logView.Add(logView.formatter.FormatExp(exp));
    }

    void Events_NewRaceCommanderElected(string commanderLogin) {
        // The player's race is turned into a display name before it is written to the log line.
        string race = NRes.Get.strings.Race(NetworkGame.playerRace);
        logView.Add(string.Format("{0} elected new commander {1}", race, commanderLogin));
    }

    public Canvas Canvas() {
        return canvas;
    }

    /// <summary>
    /// Destroys the panel when present, otherwise shows it with the given argument and destroy
    /// callback.
    /// </summary>
    public void ToggleView(CanvasPanelType type, object arg = null, System.Action willDestroy = null) {
        if(Exists(type)) {
            Destroy(type);
        } else {
            Show(type, arg, willDestroy);
        }
    }

    public void Show(CanvasPanelType panelType, object arg = null, System.Action willDestroy = null){
        uiMgr.Show(panelType, arg, willDestroy);
    }

    public void Destroy(CanvasPanelType panelType) {
        uiMgr.Destroy(panelType);
    }

    public bool Exists(CanvasPanelType panelType) {
        return uiMgr.Exists(panelType);
    }

    public GameObject GetView(CanvasPanelType panelType) {
        return uiMgr.GetView(panelType);
    }

    public GameObject GetMiscPrefab(string path) {
        return uiMgr.GetMiscPrefab(path);
    }

    public IModalView GetTopModalView() {
        return uiMgr.GetTopModalView();
    }

    public RectTransform ObjectScreenPanel() {
        return objectScreenPanel;
    }

    public void DestoyExistingViews() {        
        uiMgr.DestroyAll();
    }

    public void DisableExistingViews() {
        uiMgr.DisableAll();
    }

    public void EnableExistingViews() {
        uiMgr.EnableAll();
    }

    /// <summary>
    /// The interval is in seconds. The UI stays hidden for that long, then comes back through the
    /// coroutine.
    /// </summary>
    public void DisableUI(int interval) {
        StartCoroutine(CorDisableUI(interval));
    }
    
    private System.Collections.IEnumerator CorDisableUI(int interval) {
        // The prior active states are captured first, so after the wait only objects that were
        // visible before are reactivated.
        bool restoreLogView = logView.gameObject.activeSelf;
        bool restoreScreenIconPanel = objectScreenPanel.gameObject.activeSelf;
        bool restoreAdditional = mAdditionalCanvasView.gameObject.activeSelf;
        bool restoreHud = mHudActions.gameObject.activeSelf;

        mAdditionalCanvasView.gameObject.SetActive(false);
        logView.gameObject.SetActive(false);
        objectScreenPanel.gameObject.SetActive(false);
		mHudActions.gameObject.SetActive(false);

        DisableExistingViews();
        // The FPS counter, if one is in the scene, is hidden and restored with the rest of the UI.
        FPSCounter fpsCounter = FindObjectOfType<FPSCounter>();
        if (fpsCounter != null) {
            fpsCounter.enabled = false;
        }

        yield return new WaitForSeconds(interval);

        if (restoreLogView) {
            logView.gameObject.SetActive(true);
        }
        if (restoreScreenIconPanel) {
            objectScreenPanel.gameObject.SetActive(true);
        }
        if (restoreAdditional) {
            mAdditionalCanvasView.gameObject.SetActive(true);
        }
		if (restoreHud) {
            mHudActions.gameObject.SetActive(true);
		}

        EnableExistingViews();
        if (fpsCounter != null) {
            fpsCounter.enabled = true;
        }
    }

    public void SendViewMessage(CanvasPanelType pnlType, string messsage) {
        GameObject view = GetView(pnlType);
        if (view) {
            // GetComponentInParent searches the view's own GameObject and then its ancestors for
            // the BaseView that receives the message.
            BaseView bView = view.GetComponentInParent<BaseView>();
            if (bView) {
                bView.OnViewMessage(messsage);
            }
        }
    }

    public void OnFeedbackButton() {
        if (!Exists(CanvasPanelType.FeedbackView)) {
            Show(CanvasPanelType.FeedbackView);
        }
    }

    /// <summary>
    /// The check skips Destroy when the GameObject is already gone.
    /// </summary>
    public void ManagedDestroy() {
        if (gameObject) {
            Destroy(gameObject);
        }
    }

    public void OnCommand(KeyboardCommand command) {
        // Escape opens the settings panel only in the Game while the world or workshop is entered.
        if (command.code == KeyCode.Escape) {
            if (MmoEngine.Get.ActiveGame == GameType.Game) {
                if (NetworkGame.Instance().CurrentStrategy == GameState.NebulaGameWorldEntered ||
                    NetworkGame.Instance().CurrentStrategy == GameState.NebulaGameWorkshopEntered) {
                    Show(CanvasPanelType.SelectSettings);
                }
            }
        }
    }

    public bool anyIputFocused { get {
          // Scans all active InputFields on every access and returns true as soon as one has
          // focus.
          var inputs = FindObjectsOfType<InputField>();
          foreach (InputField i in inputs) {
            if (i.isFocused) {
                return true;
                }
            }
          return false;
        }
    }

    public void MessageBox(string caption, string content, string okButtonTitle, System.Action okButtonAction,
        string cancelButtonTitle, System.Action cancelButtonAction) {
        MessageBoxView.CreaseSimpleTwoButton(caption, content, okButtonTitle, okButtonAction, cancelButtonTitle, cancelButtonAction);
    }
}
