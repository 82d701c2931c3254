/*
 * Spawns an explosion effect at a dying item's view, choosing one of four preloaded prefabs by
 * size. Start loads the prefabs into a dictionary keyed 1, 5, 10 and 100, so Explode must not be
 * called before Start has run. Explode gives asteroids size 5 and gives bots 5, 10 or 100 by
 * subtype; other item types get no explosion.
 */
using System.Collections.Generic;
using UnityEngine;
using Game.Space;
using Nebula.Mmo.Items;
using Nebula.Client;

namespace Nebula.Unity
{
	/// <summary>
	/// 此类用于监视游戏物体，一旦物体死亡，将发射爆炸效果
	/// </summary>
	public class ExplosionManager : Singleton<ExplosionManager>
	{
		Dictionary<int, GameObject> mExplosions;

		void Start()
		{
			this.mExplosions = new Dictionary<int, GameObject>();

			this.mExplosions.Add(1, NRes.Get.prefabsEffects.Get("Prefabs/Effects/Explosions/Explosion_1"));
			this.mExplosions.Add(5, NRes.Get.prefabsEffects.Get("Prefabs/Effects/Explosions/Explosion_5"));
			this.mExplosions.Add(10, NRes.Get.prefabsEffects.Get("Prefabs/Effects/Explosions/Explosion_10"));
			this.mExplosions.Add(100, NRes.Get.prefabsEffects.Get("Prefabs/Effects/Explosions/Explosion_100"));
		}

		public void Explode(Item item)
		{
			// Each spawned effect takes the view's position and rotation and is not parented or
			// kept here.
			switch ((Common.ItemType)item.Type)
			{
				case Common.ItemType.asteroid:
					var obj = GameObject.Instantiate(this.mExplosions[5], item.View.transform.position, item.View.transform.rotation);
					break;
				case Common.ItemType.bot:
					var botComp = item.GetMmoComponent(Common.ComponentID.BOT) as Nebula.Mmo.Items.Components.MmoBotComponent;
					// Bots with no MmoBotComponent, or with no subtype, are skipped without any
					// effect.
					if (botComp == null) return;

					if (!botComp.botSubType.HasValue) return;

					// Bosses use 100, xg mobs and outposts use 10, and normal mobs use 5; unlisted
					// subtypes spawn nothing.
					switch (botComp.botSubType.Value)
					{
						// xg boss
						case Common.BotItemSubType.XG_BOSS:
							GameObject.Instantiate(this.mExplosions[100], item.View.transform.position, item.View.transform.rotation);
							break;
						// norm boss
						case Common.BotItemSubType.NPC_BOSS:
							GameObject.Instantiate(this.mExplosions[100], item.View.transform.position, item.View.transform.rotation);
							break;
						// norm mob
						case Common.BotItemSubType.NPC_MOB:
							GameObject.Instantiate(this.mExplosions[5], item.View.transform.position, item.View.transform.rotation);
							break;
						// xg mob
						case Common.BotItemSubType.XG_MOB:
							GameObject.Instantiate(this.mExplosions[10], item.View.transform.position, item.View.transform.rotation);
							break;
						// xg outpost
						case Common.BotItemSubType.XG_OUTPOST:
							GameObject.Instantiate(this.mExplosions[10], item.View.transform.position, item.View.transform.rotation);
							break;
					}
					break;
			}
		}
	}
}
