using System;
using System.Collections.Generic;
using UnityEngine;

namespace Client.UIP.Implementation
{
	/// <summary>
	/// Inventory item.
	/// </summary>
	public class InventoryItem : IInventoryItem
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="Client.UIP.Implementation.InventoryItem"/> class.
		/// </summary>
		/// <param name='id'>
		/// Identifier.
		/// </param>
		/// <param name='icon'>
		/// Icon.
		/// </param>
		/// <param name='name'>
		/// Name.
		/// </param>
		/// <param name='type'>
		/// Type.
		/// </param>
		/// <param name='count'>
		/// Count.
		/// </param>
		/// <param name='actions'>
		/// Actions.
		/// </param>
		public InventoryItem(string id, Sprite icon, string color ,string name, string type, int count,int price,IItemInfo info, Dictionary<string, Action<string>> actions = null)
		{
			// Arguments are stored exactly as given. Actions stays null when no action map is
			// passed.
			this.id = id;
			this.Icon = icon;
			Color = color;
			Name = name;
			Type = type;
			Count = count;
			Price = price;
			itemInfo = info;
			Actions = actions;
		}

		/// <summary>
		/// Gets or sets the identifier.
		/// </summary>
		/// <value>
		/// The identifier.
		/// </value>
		public string id{ get; set; }

		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		/// <value>
		/// The name.
		/// </value>
		public string Name{ get; set; }

		/// <summary>
		/// Gets or sets the type.
		/// </summary>
		/// <value>
		/// The type.
		/// </value>
		public string Type{ get; set; }

		/// <summary>
		/// Gets or sets the count.
		/// </summary>
		/// <value>
		/// The count.
		/// </value>
		public int Count { get; set; }

		public int Price { get; set; }


		/// <summary>
		/// Detail data kept beside the summary fields above. Whatever the constructor receives is
		/// stored here, including null.
		/// </summary>
		public IItemInfo itemInfo { get; set; }

		/// <summary>
		/// Gets or sets the icon.
		/// </summary>
		/// <value>
		/// The icon.
		/// </value>
		public Sprite Icon {get;set;}

		/// <summary>
		/// The color is kept as a string, not as a UnityEngine.Color.
		/// </summary>
		public string Color{ get; set; }

		public Dictionary<string, Action<string>> Actions { get; set; }
	}

	/// <summary>
	/// Plain property bag. The parameterless constructor leaves every property null or unset, so
	/// callers fill in what they need.
	/// </summary>
	public class ItemInfo: IItemInfo
	{
		public ItemInfo()
		{

		}

		public string Name { get; set; }

		public Sprite Icon{ get; set; }

		public string Description{ get; set; }

		/// <summary>
		/// Null until assigned, so readers must check it before enumerating.
		/// </summary>
		public Dictionary<string, string> Parametrs{ get; set; }

		public Sprite SkillIcon { get; set; }

		public string SkillDescription{ get; set; }		
	}
}
