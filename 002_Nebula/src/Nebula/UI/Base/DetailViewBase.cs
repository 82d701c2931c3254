/*
 * Fills an item detail panel with an inventory item's icon, description, skill, set skill,
 * crafting materials and stat rows, or with a consumable's icon and description. SetDetail stores
 * the item in mItem first, and every later helper reads that field: the stat list is built per
 * object type, the skill and set views are filled or reset, and the materials panel is shown only
 * for schemes. Modules and weapons are compared against what the ship has equipped, so each stat
 * row carries an Up, Down or Equal status and a difference. Colours mark whether the current
 * character meets the item's level and shares its workshop.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using Game.Space;
using Space = Game.Space;
using Nebula.Client;
using Nebula.Client.Inventory;
using Nebula.Client.Inventory.Objects;
using Nebula.Client.Res;
using Nebula.Mmo.Games;
using Common;
using ServerClientCommon;

namespace Nebula.UI.Base
{
    /// <summary>
    /// Base panel for item details; subclasses can override the clear, reset and fill steps, which
    /// are virtual.
    /// </summary>
    public class DetailViewBase : BaseView
    {
        public Image iconImage;
        public Text descriptionText;

        public Image skillImage;
        public Text skillDescription;
        public Text skillLabel;

        public Image setSkillImage;
        public Text setSkillDescription;
        public Text setSkillLabel;

        public PropertiesView propertiesView;

        public CraftMaterials materials;

        /// <summary>
        /// Item currently shown; set by SetDetail and read by every helper that builds the view, so
        /// those helpers run only after a non-null item is stored.
        /// </summary>
        protected ClientInventoryItem mItem;

        /// <summary>
        /// Consumable currently shown; SetDetail does not reset it.
        /// </summary>
        private ConsumableItem mConsumable;

        public virtual void Start()
        {
            // Clears only when nothing has been set yet, so a SetDetail or SetConsumable call made
            // before Start is not wiped out.
            if (mItem == null && mConsumable == null)
            {
                ClearDetail();
            }
        }

        /// <summary>
        /// Blanks every part of the panel. skillLabel is checked before use, but the other
        /// referenced components are used without a check and must be assigned.
        /// </summary>
        protected virtual void ClearDetail()
        {
            iconImage.overrideSprite = Space.Singleton<NRes>.Get.sprites.TransparentSprite();
            descriptionText.text = string.Empty;

            skillImage.overrideSprite = Space.Singleton<NRes>.Get.sprites.TransparentSprite();
            skillDescription.text = string.Empty;

            setSkillImage.overrideSprite = Space.Singleton<NRes>.Get.sprites.TransparentSprite();
            setSkillDescription.text = string.Empty;

            propertiesView.ClearProperties();

            if (skillLabel)
            {
                skillLabel.text = string.Empty;
            }

            // SetActive is called only when the state actually changes.
            if (materials.gameObject.activeSelf)
            {
                materials.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Entry point for inventory items. A null item clears the panel and returns; otherwise the
        /// icon, description, stat rows, skill, set skill and materials are filled in that order
        /// from mItem.
        /// </summary>
        public void SetDetail(ClientInventoryItem item)
        {
            mItem = item;

            if (mItem == null)
            {
                ClearDetail();
                return;
            }

            iconImage.overrideSprite = Space.Singleton<NRes>.Get.sprites.SpriteForItem(mItem.Object);
            descriptionText.text = Space.Singleton<NRes>.Get.strings.inventoryItemDescriptionResolver.Resolve(mItem);

            propertiesView.SetProperties(CreatePropertyList());

            SetSkillView();

            SetSetView();

            SetCraftMaterials();
        }

        /// <summary>
        /// Clears the whole panel first, then fills only the icon and description. The skill, set
        /// and property sections stay empty for consumables.
        /// </summary>
        public void SetConsumable(ConsumableItem item)
        {
            mConsumable = item;

            ClearDetail();

            if (mConsumable != null)
            {
                // The consumable icon depends on the player's race as well as the consumable type.
                iconImage.overrideSprite = Space.Singleton<NRes>.Get.sprites.GetConsumableImage(NetworkGame.playerRace, mConsumable.type);
                descriptionText.text = Space.Singleton<NRes>.Get.strings.GetConsumableDescription(mConsumable.id);
            }
        }

        /// <summary>
        /// Shows the crafting materials panel only for Scheme objects and hides it for every other
        /// type.
        /// </summary>
        private void SetCraftMaterials()
        {
            if (mItem.Object.Type != InventoryObjectType.Scheme)
            {
                if (materials.gameObject.activeSelf)
                {
                    materials.gameObject.SetActive(false);
                }
            }
            else
            {
                if (!materials.gameObject.activeSelf)
                {
                    materials.gameObject.SetActive(true);
                }

                // The type check above guarantees this is a Scheme, so the cast is expected to
                // succeed.
                SchemeInventoryObjectInfo schemeObject = mItem.Object as SchemeInventoryObjectInfo;

                materials.SetMaterials(schemeObject.CraftMaterials);
            }
        }

        /// <summary>
        /// Fills the set-skill area from the set the item belongs to. Only modules with a non-empty
        /// set name get a set skill; every other case resets the area.
        /// </summary>
        protected virtual void SetSetView()
        {
            // The set name is read for both modules and schemes, but the check below stops all
            // non-module types.
            string set = string.Empty;
            switch (mItem.Object.Type)
            {
                case InventoryObjectType.Module:
                    set = (mItem.Object as ClientShipModule).set;
                    break;
                case InventoryObjectType.Scheme:
                    set = (mItem.Object as SchemeInventoryObjectInfo).set;
                    break;
            }


            if (mItem.Object.Type != InventoryObjectType.Module)
            {
                ResetSetView();
                return;
            }

            if (string.IsNullOrEmpty(set))
            {
                ResetSetView();
                return;
            }

            // Workshop.Max is the fallback when neither case matches. The workshop chooses the
            // race whose skill sprite is shown.
            Workshop workshop = Workshop.Max;
            switch (mItem.Object.Type)
            {
                case InventoryObjectType.Module:
                    workshop = (mItem.Object as ClientShipModule).workshop;
                    break;
                case InventoryObjectType.Scheme:
                    workshop = (mItem.Object as SchemeInventoryObjectInfo).Workshop;
                    break;
            }
            // Looks up the set's resource data by name, then looks up the skill named in that
            // data.
            ResSetData setData = Game.Space.Singleton<NRes>.Get.raw.SetData(set);

            int skillType = setData.Skill;
            ResSkillData skill = Game.Space.Singleton<NRes>.Get.raw.SkillData(skillType);
            // "X8" formats the skill id as eight uppercase hex digits with leading zeros. For
            // example, 0x1A2B becomes "00001A2B", which is passed with the race as the sprite key.
            setSkillImage.overrideSprite = Space.Singleton<NRes>.Get.sprites.SpriteSkill(Common.CommonUtils.RaceForWorkshop(workshop), skill.id.ToString("X8"));
            // The description is resolved for the player character's race. With no avatar or saved
            // player, it is left empty.
            if (player != null)
            {
                setSkillDescription.text = Space.Singleton<NRes>.Get.strings.skillDescriptionResolver.Resolve(player.character.race, skill);
            }
            else
            {
                setSkillDescription.text = string.Empty;
            }
        }

        /// <summary>
        /// Clears the set-skill text, icon and optional label.
        /// </summary>
        protected virtual void ResetSetView()
        {
            setSkillDescription.text = string.Empty;
            setSkillImage.overrideSprite = Space.Singleton<NRes>.Get.sprites.TransparentSprite();
            if (setSkillLabel)
            {
                setSkillLabel.text = string.Empty;
            }
        }

        /// <summary>
        /// Shows the module's own skill. It resets the view when the item is not a module, when the
        /// module has no skill, or when no skill data is found for its id.
        /// </summary>
        protected virtual void SetSkillView()
        {
            if (mItem.Object.Type != InventoryObjectType.Module)
            {
                ResetSkillView();
                return;
            }

            ClientShipModule module = mItem.Object as ClientShipModule;
            if (!module.HasSkill)
            {
                ResetSkillView();
                return;
            }

            ResSkillData skill = Space.Singleton<NRes>.Get.raw.SkillData(module.skill);
            if (skill == null)
            {
                ResetSkillView();
                return;
            }

            // The race comes from the module's workshop, not from the player. It selects both the
            // skill sprite and the description colour.
            Race race = Common.CommonUtils.RaceForWorkshop(module.workshop);
            skillImage.overrideSprite = Space.Singleton<NRes>.Get.sprites.SpriteSkill(race, module.skill.ToString("X8"));
            if (skillLabel)
            {
                skillLabel.text = this.ResourceString("s_skill_label");
            }
            else
            {
                Debug.LogError("no skill label on view");
            }

            // The description text uses the player's race, while its colour uses the module's
            // race.
            if (player != null)
            {
                skillDescription.text = Space.Singleton<NRes>.Get.strings.skillDescriptionResolver.Resolve(player.character.race, skill);
                skillDescription.color = RaceSkillDescriptionColor(race);
            }
            else
            {
                skillDescription.text = string.Empty;
                // With no player, the colour falls back to the default branch, which is white.
                skillDescription.color = RaceSkillDescriptionColor(Common.Race.NONE);
            }
        }

        /// <summary>
        /// Maps each of the three named races to its own fixed colour. Any other race, including
        /// NONE, gets white.
        /// </summary>
        private Color RaceSkillDescriptionColor(Race race)
        {
            switch (race)
            {
                case Race.FREESPACE:
                    return Utils.RGB(32, 233, 125);

                case Race.POLICY:
                    return Utils.RGB(32, 233, 233);

                case Race.BORDERS:
                    return Utils.RGB(218, 115, 85);

                default:
                    return Color.white;
            }
        }

        /// <summary>
        /// Clears the skill text, icon and label. It logs an error when no label is assigned.
        /// </summary>
        protected virtual void ResetSkillView()
        {
            skillDescription.text = string.Empty;
            skillImage.overrideSprite = Space.Singleton<NRes>.Get.sprites.TransparentSprite();
            if (skillLabel)
            {
                skillLabel.text = string.Empty;
            }
            else
            {
                Debug.LogError("no skill label on view");
            }

            if (skillLabel)
            {
                skillLabel.text = string.Empty;
            }
        }

        /// <summary>
        /// The character whose level and race drive the colours and descriptions. It prefers the
        /// live network avatar, falls back to the saved player, and is null when neither exists.
        /// </summary>
        protected Nebula.Mmo.Items.MyItem player
        {
            get
            {
                if (NetworkGame.Instance().Avatar != null)
                {
                    return NetworkGame.Instance().Avatar;
                }
                else if (GameData.instance.savedPlayer != null)
                {
                    return GameData.instance.savedPlayer;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Picks the stat-row builder by object type. Types not listed get an empty list, so the
        /// properties view shows no rows.
        /// </summary>
        private List<PropertyData> CreatePropertyList()
        {
            switch (mItem.Object.Type)
            {
                case InventoryObjectType.Material:
                    return CreateMaterialPropertyList();

                case InventoryObjectType.Module:
                    return CreateModulePropertyList();

                case InventoryObjectType.Scheme:
                    return CreateSchemePropertyList();

                case InventoryObjectType.Weapon:
                    return CreateWeaponPropertyList();

                default:
                    return new List<PropertyData>();
            }
        }

        /// <summary>
        /// Materials produce no property rows.
        /// </summary>
        private List<PropertyData> CreateMaterialPropertyList()
        {
            List<PropertyData> result = new List<PropertyData>();

            return result;
        }

        /// <summary>
        /// Builds two rows for a scheme: required level, then workshop. Neither row carries an up
        /// or down status, because schemes are not compared with equipped gear.
        /// </summary>
        private List<PropertyData> CreateSchemePropertyList()
        {
            List<PropertyData> result = new List<PropertyData>();

            SchemeInventoryObjectInfo schemeInfo = mItem.Object as SchemeInventoryObjectInfo;

            // Level colour rule: white with no player, green when the character's level is at
            // least the scheme level, otherwise red. For example, a level 10 character and a level
            // 12 scheme give red.
            Color levelColor = Color.white;
            if (player != null)
            {
                if (player.character.level >= schemeInfo.Level)
                {
                    levelColor = Color.green;
                }
                else
                {
                    levelColor = Color.red;
                }
            }

            PropertyData level = new PropertyData
            {
                key = this.ResourceString("inventory_level"),
                keyColor = Color.white,
                upStatus = UpStatus.Equal,
                value = schemeInfo.Level.ToString(),
                valueColor = levelColor
            };
            result.Add(level);

            Color workshopColor = Color.white;
            // The selected character's home workshop and the scheme's workshop are compared by
            // their byte values. A match gives green for both key and value, and a mismatch gives
            // red.
            if ((byte)SelectCharacterGame.Instance().PlayerCharacters.SelectedCharacter().HomeWorkshop != (byte)schemeInfo.Workshop)
            {
                workshopColor = Color.red;
            }
            else
            {
                workshopColor = Color.green;
            }

            PropertyData workShop = new PropertyData
            {
                key = this.ResourceString("WORKSHOP") + ":",
                keyColor = workshopColor,
                upStatus = UpStatus.Equal,
                value = Space.Singleton<NRes>.Get.strings.Workshop(schemeInfo.Workshop),
                valueColor = workshopColor
            };
            result.Add(workShop);

            return result;
        }

        /// <summary>
        /// Builds weapon rows in this order: workshop, level, damage, optimal distance and crit
        /// chance. Each numeric row is compared against the weapon currently on the ship.
        /// </summary>
        private List<PropertyData> CreateWeaponPropertyList()
        {
            List<PropertyData> result = new List<PropertyData>();

            WeaponInventoryObjectInfo weapon = mItem.Object as WeaponInventoryObjectInfo;
            // The equipped weapon is the baseline for every comparison below.
            WeaponInventoryObjectInfo selectedWeapon = GameData.instance.ship.Weapon.WeaponObject;

            // Up means the inspected weapon's value is higher than the equipped one's. For
            // example, equipped level 5 against item level 7 gives Up, and 7 against 5 gives Down.
            UpStatus weaponUpStatus = UpStatus.Equal;
            if (selectedWeapon.Level < weapon.Level)
            {
                weaponUpStatus = UpStatus.Up;
            }
            else if (selectedWeapon.Level > weapon.Level)
            {
                weaponUpStatus = UpStatus.Down;
            }

            Color workshopColor = Color.white;
            if ((byte)SelectCharacterGame.Instance().PlayerCharacters.SelectedCharacter().HomeWorkshop != (byte)weapon.workshop)
            {
                workshopColor = Color.red;
            }
            else
            {
                workshopColor = Color.green;
            }

            PropertyData workShop = new PropertyData
            {
                key = this.ResourceString("WORKSHOP") + ":",
                keyColor = workshopColor,
                upStatus = UpStatus.Equal,
                value = Space.Singleton<NRes>.Get.strings.Workshop(weapon.workshop),
                valueColor = workshopColor
            };
            result.Add(workShop);

            Color levelColor = Color.white;
            if (player != null)
            {
                if (player.character.level >= weapon.Level)
                {
                    levelColor = Color.green;
                }
                else
                {
                    levelColor = Color.red;
                }
            }

            PropertyData level = new PropertyData
            {
                key = this.ResourceString("inventory_level"),
                keyColor = Color.white,
                value = weapon.Level.ToString(),
                valueColor = levelColor,
                upStatus = weaponUpStatus
            };
            // Adds the integer difference between the inspected weapon and the equipped one to the
            // row.
            level.SetIntValueDifference(weapon.Level, selectedWeapon.Level);
            result.Add(level);

            UpStatus damageUpStatus = UpStatus.Equal;
            if (selectedWeapon.damage < weapon.damage)
            {
                damageUpStatus = UpStatus.Up;
            }
            else if (selectedWeapon.damage > weapon.damage)
            {
                damageUpStatus = UpStatus.Down;
            }

            PropertyData damage = new PropertyData
            {
                key = this.ResourceString("inventorydamage"),
                keyColor = Color.white,
                value = string.Format("{0:F1}", weapon.damage),
                valueColor = Color.white,
                upStatus = damageUpStatus
            };
            damage.SetFloatValueDifference(weapon.damage, selectedWeapon.damage);
            result.Add(damage);

            UpStatus distanceUpStatus = UpStatus.Equal;
            if (selectedWeapon.OptimalDistance < weapon.OptimalDistance)
            {
                distanceUpStatus = UpStatus.Up;
            }
            else if (selectedWeapon.OptimalDistance > weapon.OptimalDistance)
            {
                distanceUpStatus = UpStatus.Down;
            }

            PropertyData optimal = new PropertyData
            {
                key = this.ResourceString("inventoryoptimal"),
                keyColor = Color.white,
                value = string.Format("{0:F1}", weapon.OptimalDistance),
                valueColor = Color.white,
                upStatus = distanceUpStatus,
                valueSuffix = "AU"
            };
            optimal.SetFloatValueDifference(weapon.OptimalDistance, selectedWeapon.OptimalDistance);
            result.Add(optimal);

            UpStatus critUpStatus = UpStatus.Equal;
            if (selectedWeapon.baseCritChance < weapon.baseCritChance)
            {
                critUpStatus = UpStatus.Up;
            }
            else if (selectedWeapon.baseCritChance > weapon.baseCritChance)
            {
                critUpStatus = UpStatus.Down;
            }

            PropertyData critChance = new PropertyData
            {
                key = this.ResourceString("inventorycritchance"),
                keyColor = Color.white,
                value = string.Format("{0:F1}", weapon.baseCritChance * 100f),
                valueColor = Color.white,
                upStatus = critUpStatus,
                valueSuffix = "%"
            };
            critChance.SetFloatValueDifference(weapon.baseCritChance, selectedWeapon.baseCritChance, 100f);
            result.Add(critChance);

            return result;
        }

        /// <summary>
        /// Builds module rows in this order: level, workshop, HP, speed, hold, resist, damage
        /// bonus, energy bonus, crit chance, crit damage, speed bonus and hold bonus. Each numeric
        /// row is compared against the ship's module of the same type.
        /// </summary>
        private List<PropertyData> CreateModulePropertyList()
        {
            List<PropertyData> result = new List<PropertyData>();

            Nebula.Client.ClientShipModule module = mItem.Object as Nebula.Client.ClientShipModule;
            // The baseline is the module the ship currently has in this module's slot type.
            Nebula.Client.ClientShipModule selectedModule = GameData.instance.ship.ShipModel.Module(module.type);

            // Higher than the equipped module gives Up, lower gives Down, and equal values stay
            // Equal. The same rule is repeated for every stat below.
            UpStatus levelUpStatus = UpStatus.Equal;
            if (selectedModule.level < module.level)
            {
                levelUpStatus = UpStatus.Up;
            }
            else if (selectedModule.level > module.level)
            {
                levelUpStatus = UpStatus.Down;
            }

            Color levelColor = Color.white;
            if (player != null)
            {
                if (player.character.level >= module.level)
                {
                    levelColor = Color.green;
                }
                else
                {
                    levelColor = Color.red;
                }
            }

            PropertyData level = new PropertyData
            {
                key = this.ResourceString("inventory_level"),
                keyColor = Color.white,
                value = module.level.ToString(),
                valueColor = levelColor,
                upStatus = levelUpStatus
            };
            level.SetIntValueDifference(module.level, selectedModule.level);
            result.Add(level);

            // Green when the module's workshop matches the selected character's home workshop by
            // byte value, otherwise red.
            Color workshopColor = Color.white;
            if ((byte)SelectCharacterGame.Instance().PlayerCharacters.SelectedCharacter().HomeWorkshop != (byte)module.workshop)
            {
                workshopColor = Color.red;
            }
            else
            {
                workshopColor = Color.green;
            }

            PropertyData workShop = new PropertyData
            {
                key = this.ResourceString("WORKSHOP") + ":",
                keyColor = workshopColor,
                upStatus = UpStatus.Equal,
                value = Space.Singleton<NRes>.Get.strings.Workshop(module.workshop),
                valueColor = workshopColor
            };
            result.Add(workShop);

            UpStatus hpUpStatus = UpStatus.Equal;
            if (selectedModule.hp < module.hp)
            {
                hpUpStatus = UpStatus.Up;
            }
            else if (selectedModule.hp > module.hp)
            {
                hpUpStatus = UpStatus.Down;
            }

            PropertyData hp = new PropertyData
            {
                key = this.ResourceString("hum_inventoryHP"),
                keyColor = Color.white,
                value = string.Format("{0:F1}", module.hp),
                valueColor = Color.white,
                upStatus = hpUpStatus
            };
            hp.SetFloatValueDifference(module.hp, selectedModule.hp);
            result.Add(hp);

            UpStatus speedUpStatus = UpStatus.Equal;
            if (selectedModule.speed < module.speed)
            {
                speedUpStatus = UpStatus.Up;
            }
            else if (selectedModule.speed > module.speed)
            {
                speedUpStatus = UpStatus.Down;
            }

            PropertyData speed = new PropertyData
            {
                key = this.ResourceString("inventoryspeed"),
                keyColor = Color.white,
                value = string.Format("{0:F1}", module.speed),
                valueColor = Color.white,
                upStatus = speedUpStatus
            };
            speed.SetFloatValueDifference(module.speed, selectedModule.speed);
            result.Add(speed);

            UpStatus holdUpStatus = UpStatus.Equal;
            if (selectedModule.hold < module.hold)
            {
                holdUpStatus = UpStatus.Up;
            }
            else if (selectedModule.hold > module.hold)
            {
                holdUpStatus = UpStatus.Down;
            }

            // Hold is shown as a plain integer and uses the integer difference, unlike the
            // one-decimal float stats around it.
            PropertyData hold = new PropertyData
            {
                key = this.ResourceString("hum_inventoryhold"),
                keyColor = Color.white,
                value = module.hold.ToString(),
                valueColor = Color.white,
                upStatus = holdUpStatus
            };
            hold.SetIntValueDifference(module.hold, selectedModule.hold);
            result.Add(hold);

            UpStatus resistUpStatus = UpStatus.Equal;
            if (selectedModule.resist < module.resist)
            {
                resistUpStatus = UpStatus.Up;
            }
            else if (selectedModule.resist > module.resist)
            {
                resistUpStatus = UpStatus.Down;
            }

            PropertyData resist = new PropertyData
            {
                key = this.ResourceString("hum_inventoryresistance"),
                keyColor = Color.white,
                value = string.Format("{0:F1}", module.resist),
                valueColor = Color.white,
                upStatus = resistUpStatus
            };
            resist.SetFloatValueDifference(module.resist, selectedModule.resist);
            result.Add(resist);

            UpStatus dbUpStatus = UpStatus.Equal;
            if (selectedModule.damageBonus < module.damageBonus)
            {
                dbUpStatus = UpStatus.Up;
            }
            else if (selectedModule.damageBonus > module.damageBonus)
            {
                dbUpStatus = UpStatus.Down;
            }

            PropertyData db = new PropertyData
            {
                key = this.ResourceString("inventorydamagebonus"),
                keyColor = Color.white,
                value = string.Format("{0:F1}", module.damageBonus),
                valueColor = Color.white,
                upStatus = dbUpStatus
            };
            db.SetFloatValueDifference(module.damageBonus, selectedModule.damageBonus);
            result.Add(db);

            UpStatus ebUpStatus = UpStatus.Equal;
            if (selectedModule.energyBonus < module.energyBonus)
            {
                ebUpStatus = UpStatus.Up;
            }
            else if (selectedModule.energyBonus > module.energyBonus)
            {
                ebUpStatus = UpStatus.Down;
            }

            PropertyData eb = new PropertyData
            {
                key = this.ResourceString("hum_inventoryenergybonus"),
                keyColor = Color.white,
                value = string.Format("{0:F1}", module.energyBonus),
                valueColor = Color.white,
                upStatus = ebUpStatus
            };
            eb.SetFloatValueDifference(module.energyBonus, selectedModule.energyBonus);
            result.Add(eb);

            UpStatus critUpStatus = UpStatus.Equal;
            if (selectedModule.critChance < module.critChance)
            {
                critUpStatus = UpStatus.Up;
            }
            else if (selectedModule.critChance > module.critChance)
            {
                critUpStatus = UpStatus.Down;
            }

            PropertyData crit = new PropertyData
            {
                key = this.ResourceString("inventorycritchance"),
                keyColor = Color.white,
                value = string.Format("{0:F1}", module.critChance),
                valueColor = Color.white,
                upStatus = critUpStatus
            };
            crit.SetFloatValueDifference(module.critChance, selectedModule.critChance);
            result.Add(crit);

            UpStatus cdUpStatus = UpStatus.Equal;
            if (selectedModule.critDamage < module.critDamage)
            {
                cdUpStatus = UpStatus.Up;
            }
            else if (selectedModule.critDamage > module.critDamage)
            {
                cdUpStatus = UpStatus.Down;
            }

            PropertyData cd = new PropertyData
            {
                key = this.ResourceString("inventorycritdamage"),
                keyColor = Color.white,
                value = string.Format("{0:F1}", module.critDamage),
                valueColor = Color.white,
                upStatus = cdUpStatus
            };
            cd.SetFloatValueDifference(module.critDamage, selectedModule.critDamage);
            result.Add(cd);

            UpStatus sbUpStatus = UpStatus.Equal;
            if (selectedModule.speedBonus < module.speedBonus)
            {
                sbUpStatus = UpStatus.Up;
            }
            else if (selectedModule.speedBonus > module.speedBonus)
            {
                sbUpStatus = UpStatus.Down;
            }

            PropertyData sb = new PropertyData
            {
                key = this.ResourceString("inventoryspeedbonus"),
                keyColor = Color.white,
                value = string.Format("{0:F1}", module.speedBonus),
                valueColor = Color.white,
                upStatus = sbUpStatus
            };
            sb.SetFloatValueDifference(module.speedBonus, selectedModule.speedBonus);
            result.Add(sb);

            UpStatus hbUpStatus = UpStatus.Equal;
            if (selectedModule.holdBonus < module.holdBonus)
            {
                hbUpStatus = UpStatus.Up;
            }
            else if (selectedModule.holdBonus > module.holdBonus)
            {
                hbUpStatus = UpStatus.Down;
            }

            PropertyData hb = new PropertyData
            {
                key = this.ResourceString("hum_inventoryholdbonus"),
                keyColor = Color.white,
                value = string.Format("{0:F1}", module.holdBonus),
                valueColor = Color.white,
                upStatus = hbUpStatus
            };
            hb.SetFloatValueDifference(module.holdBonus, selectedModule.holdBonus);
            result.Add(hb);

            return result;
        }

    }
}
