using Common;
using Nebula.Mmo.Games;
using UnityEngine;

namespace Nebula.Resources
{
    /// <summary>
    /// The game's music and sounds under Resources/Audio: Music/Ambient{race}, Music/Menu{race},
    /// Effects/{race}{effect} and UI/{sound}. A missing clip is null and plays nothing.
    /// </summary>
    public class AudioClipCache
    {
        private readonly ObjectCache<AudioClip> mClips = new ObjectCache<AudioClip>();

        public AudioClip AmbientRaceClip(Race race)
        {
            return mClips.GetObject("Audio/Music/Ambient" + CommonUtils.RaceName(race));
        }

        public AudioClip MenuRaceClip(Race race)
        {
            return mClips.GetObject("Audio/Music/Menu" + CommonUtils.RaceName(race));
        }

        public AudioClip Effect(Race race, GameEffectSoundType effect)
        {
            return mClips.GetObject("Audio/Effects/" + CommonUtils.RaceName(race) + effect);
        }

        public AudioClip GetUIClip(UISoundType sound)
        {
            return mClips.GetObject("Audio/UI/" + sound);
        }
    }
}
