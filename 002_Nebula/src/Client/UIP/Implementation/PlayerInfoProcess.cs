/*
 * Keeps a player-info UI panel in step with game state by polling every half second. OnEnable
 * starts the UpdateInfo coroutine, which skips work unless CheckCondition passes. On its first
 * useful pass it locates the PlayerInfo object and seeds name and avatar. Later passes copy
 * avatar, health, energy, speed, position, level and experience progress from NetworkGame.player,
 * GameData and the leveling table. Each pass ends by waiting 0.5 seconds and starting a new
 * UpdateInfo, so the refresh repeats for as long as coroutines run on this component.
 */
using System.Collections;
using UnityEngine;
using Game.Space;
using Nebula;
using Nebula.Mmo.Games;
using Nebula.Resources;

namespace Client.UIP.Implementation
{
	/// <summary>
	/// Player info process.
	/// </summary>
	public class PlayerInfoProcess : Singleton<PlayerInfoProcess>
	{
		#region Attributes

		/// <summary>
		/// The player info.
		/// </summary>
		public UIC.IPlayerInfo playerInfo;

		/// <summary>
		/// The m synchronise.
		/// </summary>
		public bool mSynchronise;

        /// <summary>
        /// Becomes true once a race other than NONE has been seen, after which the avatar is
        /// reloaded only when the race changes.
        /// </summary>
        bool mAvatarSetted;
        /// <summary>
        /// Race last used for the avatar, compared against NetworkGame.playerRace on each pass to
        /// detect a change.
        /// </summary>
        Common.Race mSettedRace;

		#endregion

		#region Private methods

		/// <summary>
		/// On enable.
		/// </summary>
		void OnEnable() 
		{
			// Синхронизируем состояние
			mSynchronise = true;
			// Запускаем корутин с обновлением информации
			StartCoroutine(UpdateInfo());
		}
		#endregion

		#region Public methods
		/// <summary>
		/// Gets the player info.
		/// </summary>
		/// <returns>
		/// The player info.
		/// </returns>
		public UIC.IPlayerInfo GetPlayerInfo()
		{
			return playerInfo;
		}
		#endregion

		#region Coroutines
		/// <summary>
		/// Updates the info.
		/// </summary>
		/// <returns>
		/// The info.
		/// </returns>
		IEnumerator UpdateInfo()
		{

            if(CheckCondition())
            {
                //Если нет информации о игроке, то поиск ее
                if(playerInfo == null)
                {
                    // The pass that finds the panel only seeds name and avatar; stats are first
                    // filled on the next pass, 0.5 seconds later.
                    playerInfo = FindObjectOfType<Client.UIC.Implementation.PlayerInfo>();
                    playerInfo.Name = SelectCharacterGame.characterName;
                    playerInfo.Avatar = NRes.Get.sprites.CharacterIconSprite(SelectCharacterGame.characterIcon);
                }
                else
                {
                    //Обновление информации об игроке
                    if(player != null)
                    {
                        // Until a real race arrives, the avatar is a transparent sprite. For
                        // example, a pass with NONE shows the transparent sprite; a later pass
                        // with a real race sets the flag and loads the character icon.
                        if(!mAvatarSetted)
                        {
                            var networkRace = NetworkGame.playerRace;
                            if(networkRace != Common.Race.NONE)
                            {
                                mAvatarSetted = true;
                                mSettedRace = networkRace;
                                playerInfo.Avatar = NRes.Get.sprites.CharacterIconSprite(SelectCharacterGame.characterIcon);
                            }
                            else
                            {
                                mSettedRace = Common.Race.NONE;
                                playerInfo.Avatar = NRes.Get.sprites.TransparentSprite();
                            }
                        }
                        else
                        {
                            var networkRace = NetworkGame.playerRace;
                            // Reloads the icon only on a race change, so a steady race costs no
                            // sprite lookup per pass.
                            if(mSettedRace != networkRace)
                            {
                                mSettedRace = networkRace;
                                playerInfo.Avatar = NRes.Get.sprites.CharacterIconSprite(SelectCharacterGame.characterIcon);
                            }
                        }


                        //Работа с максимальным здоровьем
                        playerInfo.MaxHP = (int)GameData.instance.stats.maxHealth;
                        playerInfo.MaxEnegry = (int)GameData.instance.stats.energy;
                        if(player.movable != null)
                        {
                            playerInfo.Speed = player.movable.speed;
                        }
                        else
                        {
                            Debug.Log("player movalble is null".Color("red"));
                        }
                        // Without a player component in the scene, the position shown is the one
                        // MmoEngine saved.
                        if(G.PlayerComponent)
                            playerInfo.Position = G.PlayerComponent.transform.position.ToIntString();
                        else
                            playerInfo.Position = MmoEngine.Get.savedPositin.ToIntString();
                        //Текущее здоровье
                        if(player.energy != null)
                        {
                            playerInfo.CurentEnergy = (int)player.energy.currentEnergy;
                        }
                        else
                        {
                            Debug.Log("player energy is null".Color("red"));
                        }
                        if(player.damagable != null)
                        {
                            // Goes through GetCurrentHP so the workshop case shows full health.
                            playerInfo.CurentHP = GetCurrentHP();
                        }
                        else
                        {
                            Debug.Log("player damagable is null".Color("red"));
                        }
                       
                    }
                    else
                    {
                        Debug.Log("player is null".Color("red"));
                    }

                    //Обновление информации об уровне игрока
                    if(GameData.instance.playerInfo != null)
                    {
                        // Level and the fractional progress toward the next level are both derived
                        // from the same total experience value.
                        playerInfo.Level = NRes.Get.raw.Leveling.LevelForExp(GameData.instance.playerInfo.Exp);
                        float expProgress = NRes.Get.raw.Leveling.LevelProgress(GameData.instance.playerInfo.Exp);
                        playerInfo.ProgressExp = expProgress;
                    }
                }
            }
            // The running coroutine ends right after starting its successor, so one chain keeps
            // going per start.
            yield return new WaitForSeconds(0.5f);

			//Перезапуск корутина
			StartCoroutine(UpdateInfo());
		}
		#endregion

		#region Private attributes
		/// <summary>
		/// True while in the Game and the current strategy is the workshop, the same test
		/// GetCurrentHP makes inline.
		/// </summary>
		bool inStation {
			get {
				return (MmoEngine.Get.ActiveGame == Nebula.Mmo.Games.GameType.Game 
				        && NetworkGame.Instance().CurrentStrategy == Nebula.GameState.NebulaGameWorkshopEntered);
			}
		}

		/// <summary>
		/// In the workshop the ship reads as destroyed, so maxHealth is returned instead of health;
		/// a missing player or damagable gives int.MaxValue in either case.
		/// </summary>
		int GetCurrentHP()
		{

			//Проблема в том, что при входе на станцию состояние корабля - убит
			//По этому показывается не HP , a MaxHP

            var item = NetworkGame.player;

			if (MmoEngine.Get.ActiveGame == Nebula.Mmo.Games.GameType.Game 
			    && NetworkGame.Instance().CurrentStrategy == Nebula.GameState.NebulaGameWorkshopEntered)
			{

				if (item == null || item.damagable == null)
					return int.MaxValue;
				return (int)(item.damagable.maxHealth);
			}

            if (item == null || item.damagable == null)
				return int.MaxValue;
            return (int)(item.damagable.health);

		}

		/// <summary>
		/// Checks the condition.
		/// Возвращает true, если выполняется условия на обновление информации
		/// </summary>
		/// <returns>
		/// The condition.
		/// </returns>
		public bool CheckCondition()
		{
			//Нет информации о текущие игре
			if (G.Game == null && GameData.instance.playerInfo == null)
				return false;

			// Updates proceed when either a current game or GameData player info exists; only both
			// being null blocks them.
			return true;
		}

        /// <summary>
        /// Shortcut to NetworkGame.player, read fresh on every access, so it may become null
        /// between passes.
        /// </summary>
        Nebula.Mmo.Items.MyItem player
        {
            get
            {
                return NetworkGame.player;
            }
        }

		#endregion
	}
}
