/*
 * Holds player preferences backed by PlayerPrefs: view distances, effect level, volumes, pie menu,
 * portrait mode, language, LOD percent, first-run flags and an ad timestamp. Load fills every
 * property once per object, clamping the ranged values and raising change events, and instance
 * hands out a loaded object, preferring the engine's userSettings. Each setter calls Load first,
 * then stores its value in the property and in PlayerPrefs and saves. Most setters also raise the
 * same event that Load raises, keyed by the PlayerPrefs key.
 */
using System;
using UnityEngine;
using Game.Space;
using Nebula;
using Nebula.Mmo.Games;
using Nebula.UI;
using Common.UI;

namespace Nebula.Unity
{
    public class UserSettings
    {
        /// <summary>
        /// Network distance is kept in 10..10000, and Load defaults it to the maximum.
        /// </summary>
        public const float MIN_NETWORK_DISTANCE = 10;
        public const float MAX_NETWORK_DISTANCE = 10000;

        /// <summary>
        /// Camera distance range; the stored or default value is clamped into it on Load.
        /// </summary>
        public const float MIN_CAMERA_DISTANCE = 1000;
        public const float MAX_CAMERA_DISTANCE = 10000;

        /// <summary>
        /// particlesEnabled holds a level in this range rather than a flag, and Load defaults it to
        /// 2.
        /// </summary>
        public const float MIN_EFFECT_NUMBER = 0;
        public const float MAX_EFFECT_NUMBER = 2;

        /// <summary>
        /// Endpoints for lodScreenHeight: percent 0 gives 0.2 and percent 1 gives 0.001.
        /// </summary>
        public const float LOW_LOD_PERCENT = 0.0f;
        public const float LOW_LOD_VALUE = 0.2f;

        public const float HIGH_LOD_PERCENT = 1.0f;
        public const float HIGH_LOD_VALUE = 0.001f;

        /// <summary>
        /// Each key names both the PlayerPrefs entry and the setting reported in the change events.
        /// </summary>
        public const string kNetworkDistance = "kNetworkDistance";
        public const string kCameraDistance = "kCameraDistance";
        public const string kParticlesEnabled = "kParticlesEnabled";
        public const string kMusicVolume = "kMusicVolume";
        public const string kSoundVolume = "kSoundVolume";
        public const string kPieMenuEnabled = "kPieMenuEnabled";
        public const string kIsPortraitMode = "kIsPortraitMode";
        public const string kLanguage = "kLanguage";
        public const string kFirstPass = "kFirstPass";
        public const string kFirstRun = "kFirstRun";
        public const string kLODDistance = "kLODDistance";
        public const string kADSTime = "kADSTime";

        /// <summary>
        /// Setters are private, so code outside the class changes values only through the Set
        /// methods, which also persist them.
        /// </summary>
        public float networkDistance { get; private set; }
        public float cameraDistance { get; private set; }
        public float particlesEnabled { get; private set; }
        public bool piemenuEnabled { get; private set; }
        public float musicVolume { get; private set; }
        public float soundVolume { get; private set; }     
        public bool isPortaitMode { get; private set; }
        /// <summary>
        /// Stays -1 until SetFirstPass stores 0 or 1.
        /// </summary>
        public int isFirstPass { get; private set; }
        public bool isFirstRun { get; private set; }
        /// <summary>
        /// Empty until ResetAdsTime stores a local timestamp string.
        /// </summary>
        public string isADSTimer { get; private set; }
        public float lodDistancePercent { get; private set; }

        /// <summary>
        /// On read, a null or empty value is replaced by DefaultLanguage, and the result is kept in
        /// mLanguage.
        /// </summary>
        public string language
        {
            get
            {
                if(string.IsNullOrEmpty(mLanguage))
                {
                    mLanguage = DefaultLanguage();
                }
                return mLanguage;
              }
            private set
            {
                mLanguage = value;
            }
        }

        /// <summary>
        /// Set by the first Load, so later calls to Load, including the one each setter makes,
        /// return at once.
        /// </summary>
        private bool mLoaded = false;
        private string mLanguage = null;
        
        /// <summary>
        /// Default camera distance, inside the 1000..10000 range.
        /// </summary>
        private float platformDefaultCameraDistance
        {
            get
            {
                return 5000;
            }
        }

        /// <summary>
        /// Default LOD percent; with it, lodScreenHeight comes to 0.1005.
        /// </summary>
        private float platformDefaultLODDistancePercent
        {
            get
            {
                return 0.5f;
            }
        }

        public UserSettings()
        {
        }

        /// <summary>
        /// Each read calls Load, which only does work the first time for a given object. Without an
        /// engine, a new object is built on every read, so PlayerPrefs is read again and all change
        /// events and logs fire each time.
        /// </summary>
        public static UserSettings instance
        {
            get
            {
                if(MmoEngine.Get)
                {
                    UserSettings us = MmoEngine.Get.userSettings;
                    if(us == null)
                    {
                        us = new UserSettings();
                    }
                    us.Load();
                    return us;
                }
                else
                {
                    UserSettings us = new UserSettings();
                    us.Load();
                    return us;
                }
                  
            }
        }

        /// <summary>
        /// True if PlayerPrefs holds any value under the key, whether or not this class wrote it.
        /// </summary>
        public static bool Exists(string settingKey)
        {
            return PlayerPrefs.HasKey(settingKey);
        }

        /// <summary>
        /// Removes every PlayerPrefs key, not only the ones above, and writes the change out.
        /// Objects that are already loaded keep their values in memory.
        /// </summary>
        public static void DeleteAll()
        {
            PlayerPrefs.DeleteAll();
            PlayerPrefs.Save();
        }

        public void Load()
        {
            if (!mLoaded)
            {
                mLoaded = true;

                // Missing keys take defaults: network distance 10000, camera distance 5000, effect
                // level 2.
                networkDistance = PlayerPrefs.GetFloat(kNetworkDistance, MAX_NETWORK_DISTANCE);
                cameraDistance = PlayerPrefs.GetFloat(kCameraDistance, platformDefaultCameraDistance);
                particlesEnabled = PlayerPrefs.GetFloat(kParticlesEnabled, MAX_EFFECT_NUMBER);

                // The clamps cover stored values outside the ranges; for example, a stored camera
                // distance of 200 becomes 1000.
                FixNetworkDistance();
                FixCameraDistance();
                FixEffectNumber();

                // Booleans are stored as ints; see GetPrefsBool.
                piemenuEnabled = GetPrefsBool(kPieMenuEnabled, true);

                musicVolume = PlayerPrefs.GetFloat(kMusicVolume, 1.0f);
                soundVolume = PlayerPrefs.GetFloat(kSoundVolume, 1.0f);

                isPortaitMode = i2b(PlayerPrefs.GetInt(kIsPortraitMode, 0));
                // The language setter stores the raw string, and the getter swaps an empty one for
                // the default.
                language = PlayerPrefs.GetString(kLanguage, DefaultLanguage());
                isFirstPass = PlayerPrefs.GetInt(kFirstPass, -1);
                isFirstRun = GetPrefsBool(kFirstRun, true);

                // The LOD percent is clamped to 0..1 and defaults to 0.5.
                lodDistancePercent = Mathf.Clamp(PlayerPrefs.GetFloat(kLODDistance, platformDefaultLODDistancePercent), 0, 1);

                isADSTimer = PlayerPrefs.GetString(kADSTime, string.Empty);

                // Announces each loaded value under its key; first pass, first run and ad time
                // have no event.
                Nebula.Events.EvtSettingChanged(kNetworkDistance, networkDistance);
                Nebula.Events.EvtSettingChanged(kCameraDistance, cameraDistance);
                Nebula.Events.EvtSettingChanged(kParticlesEnabled, particlesEnabled);
                Nebula.Events.EvtBoolSettingChanged(kPieMenuEnabled, piemenuEnabled);

                Nebula.Events.EvtSettingChanged(kMusicVolume, musicVolume);
                Nebula.Events.EvtSettingChanged(kSoundVolume, soundVolume);

                Nebula.Events.EvtBoolSettingChanged(kIsPortraitMode, isPortaitMode);
                Nebula.Events.EvtStringSettingChanged(kLanguage, language);
                Nebula.Events.EvtSettingChanged(kLODDistance, lodDistancePercent);

                // Logs values as yellow rich text; network distance, camera distance and language
                // are not logged.
                Debug.Log("User Settings: particles enabled: {0}".Fmt(particlesEnabled).Color("yellow"));
                Debug.Log("User Settings: pie menu enabled: {0}".Fmt(piemenuEnabled).Color("yellow"));
                Debug.Log("User Settings: music volume: {0}".Fmt(musicVolume).Color("yellow"));
                Debug.Log("User Settings: sounds valume: {0}".Fmt(soundVolume).Color("yellow"));
                UnityEngine.Debug.Log("User Settings: is portrait: {0}".Color("yellow").Fmt(isPortaitMode));
                Debug.Log("User Settings: is first pass: {0}".Fmt(isFirstPass).Color("yellow"));
                Debug.Log("User Settings: is first run: {0}".Fmt(isFirstRun).Color("yellow"));
                Debug.Log("USer Settings: lod distance: {0}".Color("yellow").Fmt(lodDistancePercent));
                Debug.Log("USer Settings: ads time: {0}".Color("yellow").Fmt(isADSTimer));
            }
        }

        public void Save()
        {
        }

        /// <summary>
        /// The Fix methods clamp freshly loaded values into their MIN..MAX ranges. The ratio
        /// setters need no clamp because Mathf.Lerp stays between its endpoints.
        /// </summary>
        void FixNetworkDistance()
        {
            networkDistance = Mathf.Clamp(networkDistance, MIN_NETWORK_DISTANCE, MAX_NETWORK_DISTANCE);
        }

        void FixEffectNumber()
        {
            particlesEnabled = Mathf.Clamp(particlesEnabled, MIN_EFFECT_NUMBER, MAX_EFFECT_NUMBER);
        }

        void FixCameraDistance()
        {
            cameraDistance = Mathf.Clamp(cameraDistance, MIN_CAMERA_DISTANCE, MAX_CAMERA_DISTANCE);
        }

        /// <summary>
        /// percent maps linearly onto 10..10000; for example, 0.5 gives 10 + 0.5 × 9990 = 5005.
        /// Mathf.Lerp clamps percent to 0..1 first.
        /// </summary>
        public void SetNewtworkDistanceRatio(float percent)
        {
            // Load runs first so the other fields are read before this one changes. Because it
            // runs only once, it will not later reassign the new value or raise its event again.
            Load();

            networkDistance = Mathf.Lerp(MIN_NETWORK_DISTANCE, MAX_NETWORK_DISTANCE, percent);
            PlayerPrefs.SetFloat(kNetworkDistance, networkDistance);
            PlayerPrefs.Save();
            Nebula.Events.EvtSettingChanged(kNetworkDistance, networkDistance);
        }

        /// <summary>
        /// Same mapping onto 1000..10000: 0.5 gives 1000 + 0.5 × 9000 = 5500.
        /// </summary>
        public void SetCameraDistanceRatio(float percent)
        {
            Load();

            cameraDistance = Mathf.Lerp(MIN_CAMERA_DISTANCE, MAX_CAMERA_DISTANCE, percent);
            PlayerPrefs.SetFloat(kCameraDistance, cameraDistance);
            PlayerPrefs.Save();
            Nebula.Events.EvtSettingChanged(kCameraDistance, cameraDistance);
        }

        /// <summary>
        /// Stores local time as year/month/day/hour/minute/second, each followed by a slash and
        /// none zero-padded. No event is raised.
        /// </summary>
        public void ResetAdsTime()
        {
            Load();

            isADSTimer = $"{DateTime.Now.Year}/{DateTime.Now.Month}/{DateTime.Now.Day}/{DateTime.Now.Hour}/{DateTime.Now.Minute}/{DateTime.Now.Second}/";
            PlayerPrefs.SetString(kADSTime, isADSTimer);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// The volume is stored and announced exactly as passed in, with no clamp.
        /// </summary>
        public void SetMusicVolume(float percent)
        {
            Load();

            musicVolume = percent;
            PlayerPrefs.SetFloat(kMusicVolume, musicVolume);
            PlayerPrefs.Save();
            Nebula.Events.EvtSettingChanged(kMusicVolume, musicVolume);
        }

        /// <summary>
        /// Works like SetMusicVolume, but for the sound volume.
        /// </summary>
        public void SetSoundVolume(float percent)
        {
            Load();

            soundVolume = percent;
            PlayerPrefs.SetFloat(kSoundVolume, soundVolume);
            PlayerPrefs.Save();
            Nebula.Events.EvtSettingChanged(kSoundVolume, soundVolume);
        }

        /// <summary>
        /// Stored here without clamping; a later Load on a fresh object clamps it to 0..2.
        /// </summary>
        public void SetParticlesEnabled(float bParticlesEnabled)
        {
            Load();

            particlesEnabled = bParticlesEnabled;
            PlayerPrefs.SetFloat(kParticlesEnabled, particlesEnabled);
            PlayerPrefs.Save();
            Nebula.Events.EvtSettingChanged(kParticlesEnabled, particlesEnabled);
        }

        /// <summary>
        /// Stored as 1 or 0 and read back through GetPrefsBool.
        /// </summary>
        public void SetPieMenuEnabled(bool b)
        {
            Load();

            piemenuEnabled = b;
            PlayerPrefs.SetInt(kPieMenuEnabled, b2i(piemenuEnabled));
            PlayerPrefs.Save();

            Nebula.Events.EvtBoolSettingChanged(kPieMenuEnabled, piemenuEnabled);
        }

        /// <summary>
        /// Out-of-range input is clamped; for example, 1.3 is stored as 1 and -0.2 as 0.
        /// </summary>
        public void SetLoadDistance(float val)
        {
            Load();

            val = Mathf.Clamp(val, 0, 1);
            lodDistancePercent = val;
            PlayerPrefs.SetFloat(kLODDistance, lodDistancePercent);
            PlayerPrefs.Save();
            Nebula.Events.EvtSettingChanged(kLODDistance, lodDistancePercent);
        }

        /// <summary>
        /// RateLate true stores 1 and false stores 0; either way the -1 never-set marker is
        /// replaced. No event is raised.
        /// </summary>
        public void SetFirstPass(bool RateLate = false)
        {
            Load();

            if (RateLate)
            {
                isFirstPass = 1;
            }
            else
            {
                isFirstPass = 0;
            }

            PlayerPrefs.SetInt(kFirstPass, isFirstPass);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Stores 0, which GetPrefsBool reads back as false on later loads.
        /// </summary>
        public void SetNotFirstRun()
        {
            Load();

            isFirstRun = false;

            PlayerPrefs.SetInt(kFirstRun, b2i(isFirstRun));
            PlayerPrefs.Save();
        }

        /// <summary>
        /// The value is written, saved and announced whatever saveImmediate is.
        /// </summary>
        public void SetPortraitMode(bool value, bool saveImmediate = false)
        {
            Load();

            isPortaitMode = value;
            PlayerPrefs.SetInt(kIsPortraitMode, b2i(isPortaitMode));
            PlayerPrefs.Save();

            Nebula.Events.EvtBoolSettingChanged(kIsPortraitMode, isPortaitMode);

            if (saveImmediate)
            {
                PlayerPrefs.SetInt(kIsPortraitMode,b2i(isPortaitMode));
                PlayerPrefs.Save();
            }
        }

        /// <summary>
        /// Because the value is assigned through the property first, a null or empty lang is read
        /// back by the getter as DefaultLanguage, so that code is what gets stored and announced.
        /// </summary>
        public void SetLanguage(string lang)
        {
            Load();

            language = lang;
            PlayerPrefs.SetString(kLanguage, language);
            PlayerPrefs.Save();
            Nebula.Events.EvtStringSettingChanged(kLanguage, language);
        }

        /// <summary>
        /// The default goes in as 1 or 0, and any nonzero stored int reads as true.
        /// </summary>
        bool GetPrefsBool(string key, bool defaultValue)
        {
            int i = defaultValue ? 1 : 0;
            int val = PlayerPrefs.GetInt(key, i);
            return (val == 0 ? false : true);
        }

        /// <summary>
        /// Writes the value without calling PlayerPrefs.Save.
        /// </summary>
        void SetPrefsBool(string key, bool value)
        {
            PlayerPrefs.SetInt(key, value ? 1 : 0);
        }

        bool i2b(int val)
        {
            return val == 0 ? false : true;
        }

        int b2i(bool val)
        {
            return val ? 1 : 0;
        }

        /// <summary>
        /// Returns "ru" for a Russian system language and "en" for any other.
        /// </summary>
        public static string DefaultLanguage()
        {
            switch (Application.systemLanguage)
            {
                case SystemLanguage.Russian:
                    return "ru";
            }

            return "en";
        }

        /// <summary>
        /// Maps lodDistancePercent linearly to a height. maxMinDelta is 0.001 − 0.2 = −0.199 over a
        /// span of 1, so percent 0 gives 0.2, percent 1 gives 0.001, and the default 0.5 gives
        /// −0.0995 + 0.2 = 0.1005.
        /// </summary>
        public float lodScreenHeight
        {
            get 
            {
                const float min = HIGH_LOD_VALUE;
                const float max = LOW_LOD_VALUE;
                const float maxMinDelta = min - max;
                return (maxMinDelta) / (HIGH_LOD_PERCENT - LOW_LOD_PERCENT) * lodDistancePercent + LOW_LOD_VALUE; 
            }
        }
    }
}
