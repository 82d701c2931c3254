/*
 * A single shared instance, built by the static constructor, gives one access point to the engine,
 * its game objects, resource caches, web links and main canvas. None of these are stored here:
 * each getter forwards to MmoEngine.Get, NRes.Get or MainCanvas.Get on every call.
 */
using UnityEngine;

using Nebula.Resources;
using Nebula.UI;
using Nebula.Mmo.Games;

namespace Nebula
{
	public class NebulaApplication
	{
		private static readonly NebulaApplication s_Instance;

		/// <summary>
		/// Being public, this constructor allows more instances, but they all return the same
		/// values because every getter reads static accessors.
		/// </summary>
		public NebulaApplication ()
		{
		}

		static NebulaApplication ()
		{
			s_Instance = new NebulaApplication ();
		}

		public static NebulaApplication instance {
			get {
				return s_Instance;
			}
		}

        /// <summary>
        /// The engine and the three game getters read MmoEngine.Get on each access, so they reflect
        /// whatever that accessor returns at call time.
        /// </summary>
        public MmoEngine engine
        {
            get { return MmoEngine.Get; }
        }
        public NetworkGame nebulaGame
		{
			get {
				return MmoEngine.Get.NebulaGame;
			}
		}

		public LoginGame loginGame
		{
			get {
				return MmoEngine.Get.LoginGame;
			}
		}

		public SelectCharacterGame selectCharacterGame
		{
			get {
				return MmoEngine.Get.SelectCharacterGame;
			}
		}

        /// <summary>
        /// The strings, sprites, prefabs and webLinks getters each read a member of NRes.Get;
        /// webLinks maps to its links member.
        /// </summary>
        public StringCache strings
        {
            get { return NRes.Get.strings; }
        }
 
        public SpriteCache sprites
        {
            get { return NRes.Get.sprites; }
        }

        public PrefabCache prefabs
        {
            get { return NRes.Get.prefabs; }
        }

        public WebLinks webLinks
        {
            get { return NRes.Get.links; }
        }

        public MainCanvas ui
        {
            get { return MainCanvas.Get; }
        }      

        public NRes resource
        {
            get { return NRes.Get; }
        }
    }
}
