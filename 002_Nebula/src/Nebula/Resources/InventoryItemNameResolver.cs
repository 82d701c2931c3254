/*
 * Builds display names for inventory items by switching on the inventory object type and joining
 * text fragments. Each per-type helper casts item.Object to its concrete info class, fetches
 * template, scheme or set data from NRes.Get.raw where needed, and combines a color word, a
 * race-specific slot name and a set name. Every fragment except consumable names is fetched
 * through one StringSubCache built over the IStringCache given to the constructor, and Clear
 * empties it. Most unknown types, failed lookups or missing data end in string.Empty. The two
 * public PvpStore methods build names from race and slot alone, without an item.
 */
using System;

namespace Nebula.Resources
{
	public class InventoryItemNameResolver
	{
		/// <summary>
		/// Wraps the global cache passed to the constructor; every fragment lookup in this class
		/// goes through it, always with the same text as both arguments.
		/// </summary>
		StringSubCache<string> subCache;
		
		public InventoryItemNameResolver(IStringCache globalCache)
		{
			subCache = new StringSubCache<string>(globalCache);
		}
		
		public void Clear()
		{
			subCache.Clear();
		}
		
		/// <summary>
		/// Dispatch is keyed on item.Object.Type. All nine consumable types share one lookup by
		/// object id through NRes.Get.strings.GetConsumableName, which bypasses subCache. Any type
		/// not listed returns string.Empty.
		/// </summary>
		public String Resolve(Client.Inventory.ClientInventoryItem item)
		{
			switch(item.Object.Type)
			{
				case Common.InventoryObjectType.ORE:
					return ResolveOreName(item);
				
				case Common.InventoryObjectType.MODULE:
					return ResolveModuleName(item);
					
				case Common.InventoryObjectType.SCHEME:
					return ResolveSchemeName(item);
					
				case Common.InventoryObjectType.WEAPON:
					return ResolveWeaponName(item);
					
				case Common.InventoryObjectType.CONSUMABLE_BOMB_FMJ:
				case Common.InventoryObjectType.CONSUMABLE_BOMB_ARMORED:
				case Common.InventoryObjectType.CONSUMABLE_BOMB_HE:
				case Common.InventoryObjectType.CONSUMABLE_BOMB_INC:
				case Common.InventoryObjectType.CONSUMABLE_GRENADE_CHAFF:
				case Common.InventoryObjectType.CONSUMABLE_GRENADE_ECM:
				case Common.InventoryObjectType.CONSUMABLE_GRENADE_REPAIR:
				case Common.InventoryObjectType.CONSUMABLE_GRENADE_SHIELD:
				case Common.InventoryObjectType.CONSUMABLE_GRENADE_MINE:
					return NRes.Get.strings.GetConsumableName(item.Object.Id);
					
				case Common.InventoryObjectType.NEBULA_ELEMENT:
					return ResolveNebulaElement(item);
				
				default:
					return string.Empty;
			}
		}
		
		/// <summary>
		/// Looks the element up by templateId in raw.nebulaElements and returns its name through
		/// the cache. When TryGetData finds nothing, the result is string.Empty.
		/// </summary>
		string ResolveNebulaElement(Client.Inventory.ClientInventoryItem item)
		{
			Client.Inventory.Objects.NebulaElementObjectInfo elem = item.Object as Client.Inventory.Objects.NebulaElementObjectInfo;
			String templateId = elem.templateId;
			Client.Res.NebulaElementData data = null;
			if(NRes.Get.raw.nebulaElements.TryGetData(templateId, out data))
			{
				return subCache.String(data.name, data.name);
			}
			return String.Empty;
		}
		
		
		/// <summary>
		/// The ore record is keyed on the inventory object id; a null record gives string.Empty.
		/// </summary>
		string ResolveOreName(Nebula.Client.Inventory.ClientInventoryItem item)
		{
			Nebula.Client.Res.ResMaterialData material = NRes.Get.raw.OreData(item.Object.Id);
			if(material == null)
				return string.Empty;
			return subCache.String(material.Name, material.Name);
		}
		
		/// <summary>
		/// Needs both a WeaponInventoryObjectInfo and a weapon template for its Template, otherwise
		/// string.Empty. The result is the color word, a space, then the template name, e.g. BLUE
		/// gives the C_W_BLUE_NAME text + " " + the name text.
		/// </summary>
		string ResolveWeaponName(Nebula.Client.Inventory.ClientInventoryItem item)
		{
			Nebula.Client.Inventory.Objects.WeaponInventoryObjectInfo weapon = item.Object as Nebula.Client.Inventory.Objects.WeaponInventoryObjectInfo;
			if(weapon == null)
				return string.Empty;
			
			Nebula.Client.Res.ResWeaponTemplate weaponTemplate = NRes.Get.raw.Weapon(weapon.Template);
			if(weaponTemplate == null)
				return string.Empty;
			
			string weaponNameString = subCache.String(weaponTemplate.Name, weaponTemplate.Name);
			
			string weaponColorString = this.StringWeaponColor(weapon.MyColor());
			return weaponColorString + " " + weaponNameString;
		}
		
		/// <summary>
		/// Returns string.Empty unless item.Object is a SchemeInventoryObjectInfo and TryGetScheme
		/// succeeds for its Workshop. Non-green schemes, and green ones without a set, become
		/// "color type_scheme"; a green scheme with a set becomes the S_SCHEME text followed by the
		/// quoted set name.
		/// </summary>
		string ResolveSchemeName(Client.Inventory.ClientInventoryItem item)
		{
			Client.Inventory.Objects.SchemeInventoryObjectInfo scheme = item.Object as Client.Inventory.Objects.SchemeInventoryObjectInfo;
			if (scheme == null)
				return string.Empty;
			
			Client.Res.ResSchemeData rs = null;
			if(!NRes.Get.raw.Schemes.TryGetScheme(scheme.Workshop, out rs))
				return string.Empty;
			
			// The branch is chosen by MyColor(), while the color word itself is built from
			// scheme.Color.
			if(scheme.MyColor() != Common.ObjectColor.GREEN)
			{
				string resTypeScheme = subCache.String("type_scheme", "type_scheme");
				string colorStringScheme = this.StringSchemeColor(scheme.Color);
				return colorStringScheme + " " + resTypeScheme;
			}
			else
			{
				if(string.IsNullOrEmpty(scheme.set))
				{
					string resTypeScheme = subCache.String("type_scheme", "type_scheme");
					string colorStringScheme = this.StringSchemeColor(scheme.Color);
					return colorStringScheme + " " + resTypeScheme;
				}
				else
				{
					// A set id with no set record yields string.Empty rather than falling back to
					// the plain color form.
					Client.Res.ResSetData set = NRes.Get.raw.SetData(scheme.set);
					if(set == null)
						return string.Empty;
					string setString = subCache.String("S_SCHEME", "S_SCHEME");
					string setNameString = subCache.String(set.Name, set.Name);
					// With an S_SCHEME text of T and a set name of Alpha, the result is T: "Alpha"
					// with literal double quotes.
					return setString + ": \"" + setNameString + "\"";
				}
			}
		}
		
		/// <summary>
		/// The slot name comes from the race of module.workshop and module.type. Non-green modules,
		/// and green ones with no set, give "color slot"; a green module with a set gives "slot:
		/// \"set name\"" with no color word, and an unknown set id gives string.Empty.
		/// </summary>
		string ResolveModuleName(Client.Inventory.ClientInventoryItem item)
		{
			Client.ClientShipModule module = item.Object as Client.ClientShipModule;
			if(module == null)
				return string.Empty;
			
			// When the race or slot is not handled, slotString is empty and the result is the
			// color word followed by a trailing space.
			string slotString = RaceModuleName(Common.CommonUtils.RaceForWorkshop(module.workshop), module.type);
			string colorString = this.StringModuleColor(module.MyColor());
			if(module.MyColor() != Common.ObjectColor.GREEN)
			{
				return colorString + " " + slotString;
			}
			else
			{
				if(string.IsNullOrEmpty(module.set))
				{
					return colorString + " " + slotString;
				}
				else
				{
					Client.Res.ResSetData set = NRes.Get.raw.SetData(module.set);
					if(set == null)
						return string.Empty;
					string setName = subCache.String(set.Name, set.Name);
					return slotString + ": \"" + setName + "\"";
				}
			}
		}
		
		
		/// <summary>
		/// Only the three listed races have name tables; any other race gives string.Empty.
		/// </summary>
		string RaceModuleName(Common.Race race,Common.ShipModelSlotType slot)
		{
			switch(race)
			{
				case Common.Race.BORGUZANDS_:
					return BorguzandsModuleName(slot);
				
				case Common.Race.CRIPTIZIDS:
					return CriptizidsModuleName(slot);
					
				case Common.Race.HUMANS:
					return HumansModuleName(slot);
				
				default:
					return string.Empty;
			}
		}
		
		/// <summary>
		/// Joins the prefix_unknown text and the race/slot module name with a space. No item or
		/// color is involved.
		/// </summary>
		public string PvpStoreModuleName(Common.Race race, Common.ShipModelSlotType slotType)
		{
			string prefixString = subCache.String("prefix_unknown", "prefix_unknown");
			string typeString = this.RaceModuleName(race, slotType);
			return prefixString + " " + typeString;
		}
		
		/// <summary>
		/// The race selects one of three fixed weapon name keys. For any other race the key stays
		/// string.Empty and the lookup is still made with it.
		/// </summary>
		public string PvpStoreWeaponName(Common.Race race)
		{
			string prefixString = subCache.String("prefix_unknown", "prefix_unknown");
			string weaponTypeString = string.Empty;
			switch(race)
			{
			case Common.Race.HUMANS:
				weaponTypeString = "WP0001_NAME";
				break;
			case Common.Race.BORGUZANDS_:
				weaponTypeString = "WP0008_NAME";
				break;
			case Common.Race.CRIPTIZIDS:
				weaponTypeString = "WP0012_NAME";
				break;
			}
			string typeString = subCache.String(weaponTypeString, weaponTypeString);
			
			return prefixString + " " + typeString;
		}
		
		/// <summary>
		/// Each of the five handled slot types maps to a fixed H_ key. The Borguzands and
		/// Criptizids methods below follow the same layout with B_ and C_ keys, so a new slot type
		/// must be added to all three.
		/// </summary>
		string HumansModuleName(Common.ShipModelSlotType slot)
		{
			switch(slot)
			{
				case Common.ShipModelSlotType.CORE:
					return subCache.String("H_M_CB_NAME", "H_M_CB_NAME");
				
				case Common.ShipModelSlotType.MID:
					return subCache.String("H_M_CM_NAME", "H_M_CM_NAME");
					
				case Common.ShipModelSlotType.OUTER:
					return subCache.String("H_M_DF_NAME", "H_M_DF_NAME");
					
				case Common.ShipModelSlotType.EDGE:
					return subCache.String("H_M_DM_NAME", "H_M_DM_NAME");
					
				case Common.ShipModelSlotType.O1:
					return subCache.String("H_M_ES_NAME", "H_M_ES_NAME");
				
				default:
					return string.Empty;
			}
		}
		
		/// <summary>
		/// Same slot-to-key table as the Humans version, with B_ keys.
		/// </summary>
		string BorguzandsModuleName(Common.ShipModelSlotType slot)
		{
			switch(slot)
			{
				case Common.ShipModelSlotType.CORE:
					return subCache.String("B_M_CB_NAME", "B_M_CB_NAME");
				
				case Common.ShipModelSlotType.MID:
					return subCache.String("B_M_CM_NAME", "B_M_CM_NAME");
					
				case Common.ShipModelSlotType.OUTER:
					return subCache.String("B_M_DF_NAME", "B_M_DF_NAME");
					
				case Common.ShipModelSlotType.EDGE:
					return subCache.String("B_M_DM_NAME", "B_M_DM_NAME");
					
				case Common.ShipModelSlotType.O1:
					return subCache.String("B_M_ES_NAME", "B_M_ES_NAME");
				
				default:
					return string.Empty;
			}
		}
		
		/// <summary>
		/// Same slot-to-key table as the Humans version, with C_ keys.
		/// </summary>
		string CriptizidsModuleName(Common.ShipModelSlotType slot)
		{
			switch(slot)
			{				
				case Common.ShipModelSlotType.CORE:
					return subCache.String("C_M_CB_NAME", "C_M_CB_NAME");
				
				case Common.ShipModelSlotType.MID:
					return subCache.String("C_M_CM_NAME", "C_M_CM_NAME");
					
				case Common.ShipModelSlotType.OUTER:
					return subCache.String("C_M_DF_NAME", "C_M_DF_NAME");
					
				case Common.ShipModelSlotType.EDGE:
					return subCache.String("C_M_DM_NAME", "C_M_DM_NAME");
				
				case Common.ShipModelSlotType.O1:
					return subCache.String("C_M_ES_NAME", "C_M_ES_NAME");
					
				default:
					return string.Empty;
			}
		}
		
		/// <summary>
		/// Four colors have their own weapon key. Every other ObjectColor value falls back to the
		/// white key, so an unlisted color still gets a word.
		/// </summary>
		string StringWeaponColor(Common.ObjectColor colorType)
		{
			string colorString = "";
			switch(colorType)
			{
				case Common.ObjectColor.BLUE:
					colorString = subCache.String("C_W_BLUE_NAME", "C_W_BLUE_NAME");
					break;
					
				case Common.ObjectColor.YELLOW:
					colorString = subCache.String("C_W_YELLOW_NAME", "C_W_YELLOW_NAME");
					break;
					
				case Common.ObjectColor.GREEN:
					colorString = subCache.String("C_W_GREEN_NAME", "C_W_GREEN_NAME");
					break;
				
				case Common.ObjectColor.ORANGE:
					colorString = subCache.String("C_W_ORANGE_NAME", "C_W_ORANGE_NAME");
					break;
					
				default:
					colorString = subCache.String("C_W_WHITE_NAME", "C_W_WHITE_NAME");
					break;
			}
			return colorString;
		}
		
		/// <summary>
		/// Same color table as for weapons, using the C_S_ key family; unlisted colors fall back to
		/// white.
		/// </summary>
		string StringSchemeColor(Common.ObjectColor colorType)
		{
			string colorString = "";
			switch(colorType)
			{
				case Common.ObjectColor.BLUE:
					colorString = subCache.String("C_S_BLUE_NAME", "C_S_BLUE_NAME");
					break;
					
				case Common.ObjectColor.YELLOW:
					colorString = subCache.String("C_S_YELLOW_NAME", "C_S_YELLOW_NAME");
					break;
					
				case Common.ObjectColor.GREEN:
					colorString = subCache.String("C_S_GREEN_NAME", "C_S_GREEN_NAME");
					break;
				
				case Common.ObjectColor.ORANGE:
					colorString = subCache.String("C_S_ORANGE_NAME", "C_S_ORANGE_NAME");
					break;
					
				default:
					colorString = subCache.String("C_S_WHITE_NAME", "C_S_WHITE_NAME");
					break;
			}
			return colorString;
		}
		
		/// <summary>
		/// Same color table again, using the C_M_ key family for modules; unlisted colors fall back
		/// to white.
		/// </summary>
		string StringModuleColor(Common.ObjectColor colorType)
		{
			string colorString = "";
			switch(colorType)
			{
				case Common.ObjectColor.BLUE:
					colorString = subCache.String("C_M_BLUE_NAME", "C_M_BLUE_NAME");
					break;
					
				case Common.ObjectColor.YELLOW:
					colorString = subCache.String("C_M_YELLOW_NAME", "C_M_YELLOW_NAME");
					break;
					
				case Common.ObjectColor.GREEN:
					colorString = subCache.String("C_M_GREEN_NAME", "C_M_GREEN_NAME");
					break;
				
				case Common.ObjectColor.ORANGE:
					colorString = subCache.String("C_M_ORANGE_NAME", "C_M_ORANGE_NAME");
					break;
					
				default:
					colorString = subCache.String("C_M_WHITE_NAME", "C_M_WHITE_NAME");
					break;
			}
			return colorString;
		}
	}
}
