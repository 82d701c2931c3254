using UnityEngine;
using Nebula;
using Nebula.Unity;
using Nebula.Mmo.Games;
using Nebula.Resources;

/// <summary>
/// Persistent singleton. It picks menu or game music by mode, plays effects through the ship's
/// source, and plays interface sounds.
/// </summary>
public class AudioControloller : Game.Space.Singleton<AudioControloller>, Nebula.IManagedSingleton 
{
	/// <summary>
	/// Source positions are refreshed every 2 s instead of every frame.
	/// </summary>
	const float UPDATE_SOURCE_POSITION_INTERVAL = 2f;

	public AudioSource musicSource;
	public AudioSource menuMusicSource;
	public AudioSource uiSource;
	AudioSource mEffectSource;



	/// <summary>
	/// Found lazily on the ship's PlayerAudio child and cached. It stays null, and the search is
	/// retried on each access, while there is no player. Volume comes from settings only when the
	/// source is first found.
	/// </summary>
	public AudioSource effectSource
	{
		get
		{
			if (!mEffectSource)
			{
				//Находим источник звуков 
				var player = G.PlayerComponent;
				if (player)
				{
					var audioParams = player.gameObject.GetComponentInChildren<PlayerAudio>();
					if (audioParams)
					{
						mEffectSource = audioParams.GetComponent<AudioSource>();
						mEffectSource.volume = MmoEngine.Get.userSettings.soundVolume;
					}
				}
			}
			return mEffectSource;
		}
	}


	/// <summary>
	/// Delay in seconds after menu music stops before the next track starts. The timer starts at 0,
	/// so the first menu track plays on the first menu frame.
	/// </summary>
	public float menuMusicCooldown = 5f;

	/// <summary>
	/// The game music cooldown.
	/// </summary>
	public float gameMusicCooldown = 90f; //in seconds

	/// <summary>
	/// The effect cooldown.
	/// </summary>
	public float effectCooldown = 3;

	Transform mMusicSourceTransform;
	Transform mUISourceTransform;
	Transform mMenuMusicSourceTransform;

	float mMenuMusicTimer;

	float mGameMusicTimer;

	float mUpdateSourcePositionTimer;

	private float mEffectTimer;

	private GameEffectSoundType mLastPlayingEffect;

	AudioMode mMode;

	#region Internal

	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake()
	{

		// Only the first instance survives. Later duplicates destroy their own object.
		if (SingletonManager.TryAwake(this))
		{

			Debug.Log("Awake on audio".Color("yellow"));
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start()
	{
		// The timer starts full, so the first ambient track waits gameMusicCooldown seconds (90 by
		// default) of silent game time.
		mGameMusicTimer = gameMusicCooldown;
		//Save cached components
		mMusicSourceTransform = musicSource.transform;
		mUISourceTransform = uiSource.transform;
		mMenuMusicSourceTransform = menuMusicSource.transform;

		// Volumes are clamped to the 0..1 range an AudioSource accepts.
		musicSource.volume = Mathf.Clamp01(MmoEngine.Get.userSettings.musicVolume);
		menuMusicSource.volume = Mathf.Clamp01(MmoEngine.Get.userSettings.musicVolume);
		uiSource.volume = Mathf.Clamp01(MmoEngine.Get.userSettings.soundVolume);
	}
    


	/// <summary>
	/// Raises the enable event.
	/// </summary>
	void OnEnable()
	{
		// These must match the removals in OnDisable, so a disabled or destroyed controller is not
		// called.
		Nebula.Events.SettingChanged += Events_SettingChanged;
		Nebula.Events.GameBehaviourChanged += Events_GameBehaviourChanged;
		Nebula.Events.NewNotificationFired += Events_NewNotificationFired;
	}



	/// <summary>
	/// Raises the disable event.
	/// </summary>
	void OnDisable()
	{
		Nebula.Events.SettingChanged -= Events_SettingChanged;
		Nebula.Events.GameBehaviourChanged -= Events_GameBehaviourChanged;
		Nebula.Events.NewNotificationFired -= Events_NewNotificationFired;
	}

	/// <summary>
	/// Раз любое новое уведомление, то играем новое уведомление.
	/// </summary>
	/// <param name="obj"></param>
	void Events_NewNotificationFired (int obj)
	{
		PlayUI (UISoundType.Notification);
	}

	/// <summary>
	/// Events_s the game behaviour changed.
	/// </summary>
	/// <param name='gameType'>
	/// Game type.
	/// </param>
	/// <param name='gameState'>
	/// Game state.
	/// </param>
	void Events_GameBehaviourChanged(GameType gameType, GameState gameState)
	{
		// Only changing world and world entered count as game. Every other state, including the
		// workshop, switches to menu music.
		if (gameState == GameState.NebulaGameChangingWorld || gameState == GameState.NebulaGameWorldEntered)
		{
			mMode = AudioMode.Game;
		}
		else
		{
			mMode = AudioMode.Menu;
		}
	}

	/// <summary>
	/// Events_s the setting changed.
	/// </summary>
	/// <param name='settingName'>
	/// Setting name.
	/// </param>
	/// <param name='settingValue'>
	/// Setting value.
	/// </param>
	void Events_SettingChanged(string settingName, float settingValue)
	{
		// Names must match exactly. Other settings are ignored.
		if (settingName == "kMusicVolume")
		{
			musicSource.volume = Mathf.Clamp01 (settingValue);
			menuMusicSource.volume = Mathf.Clamp01 (settingValue);
		}
		else if (settingName == "kSoundVolume")
		{
			uiSource.volume = Mathf.Clamp01 (settingValue);
            // Reading the getter may search for the player here, and it is skipped while there is
            // no ship.
            if (effectSource)
            {
                effectSource.volume = Mathf.Clamp01(settingValue);
            }
		}
	}


	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update()
	{
		// mMode defaults to Menu until the first behaviour event arrives.
		switch (mMode)
		{
			case (AudioMode.Game):
				UpdateGameMusic();
					break;
			case (AudioMode.Menu):
				UpdateMenuMusic();
				break;
		}

		// The effect cooldown keeps counting down in both modes.
		if (mEffectTimer > 0)
			mEffectTimer -= Time.deltaTime;
	}

	/// <summary>
	/// Gets a value indicating whether this <see cref="AudioControloller"/> effect ready.
	/// </summary>
	/// <value><c>true</c> if effect ready; otherwise, <c>false</c>.</value>
	bool effectReady
	{
		get { return mEffectTimer <= 0f; }
	}

	#endregion
	#region Menu & Game music

	/// <summary>
	/// Menu music is stopped at once. The countdown runs only while nothing plays: a track ends,
	/// and the next starts 90 s later.
	/// </summary>
	void UpdateGameMusic()
	{
		if (menuMusicSource.isPlaying)
		{
			menuMusicSource.Stop();
		}
		if (!musicSource.isPlaying)
		{
			mGameMusicTimer -= Time.deltaTime;
			if (mGameMusicTimer <= 0)
			{
				mGameMusicTimer = gameMusicCooldown;
				UnityEngine.Debug.Log ("START PLAY AMBIENT!!".Color ("green"));
				musicSource.clip = NRes.Get.audioc.AmbientRaceClip(currentWorldRace);
				// Resetting the time makes the new clip start from the beginning.
				musicSource.time = 0;
				musicSource.Play();
			}
		}
	}

	public string singletonName { get { return "audiocontroller"; } }
	/// <summary>
	/// Falls back to the player's race when the world list, world, world name or world entry is
	/// missing.
	/// </summary>
	Common.Race currentWorldRace
	{
		get
		{
			if (GameData.instance.worlds == null)
			{
				return NetworkGame.playerRace;
			}
			if (GameData.instance.World == null)
			{
				return NetworkGame.playerRace;
			}
			if (string.IsNullOrEmpty (GameData.instance.World.Name))
			{
				return NetworkGame.playerRace;
			}

			var worldInfo = GameData.instance.worlds.GetWorld (GameData.instance.World.Name);

			if (worldInfo == null)
			{
				return NetworkGame.playerRace;
			}


			return worldInfo.currentRace;
		}
	}

	/// <summary>
	/// Updates the menu music.
	/// </summary>
	void UpdateMenuMusic()
	{
		//Останавливаем игровую музыку
		if (musicSource.isPlaying)
		{
			musicSource.Stop();
		}
		//Если музыка меню не идет, то запускаем музыку меню
		if (!menuMusicSource.isPlaying)
		{
			mMenuMusicTimer -= Time.deltaTime;
			if (mMenuMusicTimer <= 0)
			{
				mMenuMusicTimer = menuMusicCooldown;
				UnityEngine.Debug.Log ("START PLAY MENU!!!".Color ("orange"));
				menuMusicSource.clip = NRes.Get.audioc.MenuRaceClip (NetworkGame.playerRace);
				menuMusicSource.time = 0;
				menuMusicSource.Play();
			}
		}
	}

	#endregion

	#region Effects

	/// <summary>
	/// Plaies the effect.
	/// </summary>
	/// <param name="race">Race.</param>
	/// <param name="effectType">Effect type.</param>
	public void PlayEffect (Common.Race race,
	                                 GameEffectSoundType effectType)
	{
		// Calls during the cooldown are dropped, not queued. With a cooldown of 3, a second call 1
		// s after the first is ignored.
		if (!effectReady) 
		{
			return;
		}

		if (effectSource == null)
			return;

		// The cooldown starts only when a source exists to play on.
		mEffectTimer = effectCooldown;

		var clip = NRes.Get.audioc.Effect (race, effectType);
		effectSource.clip = clip;
		effectSource.time = 0;
		mLastPlayingEffect = effectType;
		effectSource.Play();
	}

	/// <summary>
	/// Forces the effect.
	/// </summary>
	/// <param name="effectType">Effect type.</param>
	public void ForceEffect (Common.Race race, 
	                         GameEffectSoundType effectType)
	{
		// Ignores the cooldown and cuts the current effect, but still restarts the cooldown, so
		// PlayEffect calls in the next 3 s are dropped.
		if (effectSource == null)
			return;

		if (effectSource.isPlaying)
		{
			effectSource.Stop();
		}

		mEffectTimer = effectCooldown;

		var clip = NRes.Get.audioc.Effect (race, effectType);
		effectSource.clip = clip;
		effectSource.time = 0;
		mLastPlayingEffect = effectType;
		effectSource.Play();
	}

	/// <summary>
	/// Breaks the effect.
	/// Персональная остановка звука.
	/// Например остановка звука, если движение остановлено.
	/// </summary>
	/// <param name="effectType">Effect type.</param>
	public void BreakEffect (GameEffectSoundType effectType)
	{
		// Stops only if this type is still the one playing, so a newer effect that replaced it
		// keeps playing.
		if (effectSource && (effectSource.isPlaying) && (mLastPlayingEffect == effectType))
		{
			effectSource.Stop();
			mLastPlayingEffect = GameEffectSoundType.None;
		}
	}
	#endregion

	#region Updates

	/// <summary>
	/// Raises the late update event.
	/// </summary>
	void LateUpdate()
	{
		if (mMode == AudioMode.Game)
		{
			UpdatePositionAtGame();
		} else if (mMode == AudioMode.Menu)
		{
			UpdatePositionOfSourceAtMenu();
		}
	}

	/// <summary>
	/// Updates the position of source at menu.
	/// </summary>
	void UpdatePositionOfSourceAtMenu()
	{
		//Поддержка меню ...
		mUpdateSourcePositionTimer -= Time.deltaTime;
		if (mUpdateSourcePositionTimer <= 0)
		{
			mUpdateSourcePositionTimer = UPDATE_SOURCE_POSITION_INTERVAL;

			// Menu sources are parked at the world origin.
			mUISourceTransform.position = Vector3.zero;
			mMenuMusicSourceTransform.position = Vector3.zero;
		}
	}

	/// <summary>
	/// Updates the position at game.
	/// Обновление позиции в игре
	/// </summary>
	void UpdatePositionAtGame()
	{
		mUpdateSourcePositionTimer -= Time.deltaTime;
		if (mUpdateSourcePositionTimer <= 0)
		{
			mUpdateSourcePositionTimer = UPDATE_SOURCE_POSITION_INTERVAL;
			//Cache main camera
			var mainCamera = MouseOrbitRotateZoom.Get;
			if (mainCamera)
			{
				// Music and UI sources follow the camera every 2 s. The effect source is not moved
				// here because it sits on the ship.
				Vector3 newPosition = mainCamera.transform.position;
				mMusicSourceTransform.position = newPosition;
				mUISourceTransform.position = newPosition;
			}
		}
	}
	#endregion

	#region Play UI
	/// <summary>
	/// Plays the interface sound of the given type.
	/// </summary>
	/// <param name="type">Sound type.</param>
	public void PlayUI(UISoundType type)
	{
		// There is only one UI source, so a new sound cuts off the previous one.
		uiSource.clip = NRes.Get.audioc.GetUIClip(type);
		uiSource.time = 0;
		uiSource.Play();
        
	}

	public void ManagedDestroy()
	{
		// Unity's null check also catches an object that was already destroyed.
		if (gameObject != null)
		{
			Destroy(gameObject);
		}
	}

	#endregion

	public enum AudioMode
	{
		/// <summary>
		/// 0 is the default value, so a new controller starts in Menu mode.
		/// </summary>
		Menu = 0,
		Game = 1
	}
}
