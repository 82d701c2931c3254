/*
 * Maps an item's type to a fixed name through a dictionary of functions, one per type. Bots are
 * passed on to BotItemTypeNameResolver, and wrecks and plain items share "misc".
 */
using Nebula.Mmo.Items;
using System;
using System.Collections.Generic;

namespace Nebula.Unity
{
	/// <summary>
	/// 鼠标浮动一个物品上会出现物品名字，它将显示物品类型。
	/// 
	/// 这一类用于转换物品类型为本地化字符串，程序通过Resolve方法可以取得该类型的本地化字符串
	/// </summary>
	public class ItemTypeNameResolver
	{
		/// <summary>
		/// Each function receives the item, so the bot entry can inspect it while the fixed entries
		/// ignore it.
		/// </summary>
		Dictionary<Common.ItemType, Func<Item, string>> mNames;

		BotItemTypeNameResolver mBotNameResolver;

		public ItemTypeNameResolver()
		{
			this.mBotNameResolver = new BotItemTypeNameResolver();

			this.mNames = new Dictionary<Common.ItemType, Func<Item, string>>();
			mNames.Add(global::Common.ItemType.asteroid, (Item it) => { return "asteroid"; });
			mNames.Add(global::Common.ItemType.player, (Item it) => { return "player"; });
			mNames.Add(global::Common.ItemType.wreck, (Item it) => { return "misc"; });
			mNames.Add(global::Common.ItemType.item, (Item it) => { return "misc"; });
			mNames.Add(global::Common.ItemType.bot, this.mBotNameResolver.Resolve);
			mNames.Add(global::Common.ItemType.teleport, (Item it) => { return "teleport"; });
			mNames.Add(global::Common.ItemType.station, (Item it) => { return "station"; });
		}

		public string Resolve(Item item)
		{
			if (item == null) return string.Empty;
			// A null item gives an empty string. A type with no dictionary entry makes the indexer
			// throw KeyNotFoundException.
			return this.mNames[(global::Common.ItemType)item.Type](item);
		}
	}
}
