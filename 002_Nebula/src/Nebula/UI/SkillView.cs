/*
 * Fills one cell of a skill tree for the level in the level field. On enable it loads localized
 * labels and follows the selected character's home-workshop leveling table, then the parent
 * ModuleTypeSkillView's slot type, to find the skill id for that level. If any lookup fails, the
 * cell is cleared. Otherwise its icon, level text and status are tinted by whether the skill is
 * installed on the ship, unlocked by the player's level, or locked, and a click forwards the id to
 * the parent SkillLineView.
 */
using Common;
using Nebula.Client.Res;
using Nebula.Mmo.Games;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Nebula.UI
{
    public class SkillView : MonoBehaviour
    {
        public enum PlayerSkillStatus
        {
            Installed,
            Unlocked,
            Locked
        }

        public int level;
        public Image skillIcon;
        public Button skillButton;
        public Text levelText;
        public Text skillStatus;

        private string mStrResLevelShort;
        private string mStrInstalled;
        private string mStrUnlocked;
        private string mStrLocked;

        private void LoadResources()
        {
            // All four labels are loaded together, guarded by the level label, so this runs once
            // unless that resource comes back empty.
            if (string.IsNullOrEmpty(mStrResLevelShort)) {
                mStrResLevelShort = this.ResourceString("level_short");
				mStrInstalled = this.ResourceString("installed");
				mStrLocked = this.ResourceString("locked");
				mStrUnlocked = this.ResourceString("unlocked");
            }
        }

        void OnEnable()
        {
            LoadResources();
            // A null table at any step, or a skill id of -1 for this level, leaves the cell
            // cleared.
            var leveling = Game.Space.Singleton<global::NRes>.Get.raw.skillLeveling.GetSkills(workshop);
            if (leveling == null) { Clear(); return; }

            var slotType = GetComponentInParent<ModuleTypeSkillView>().slotType;
            var skillList = leveling.GetModuleSkills(slotType);
            if (skillList == null) { Clear(); return; }

            var skillID = skillList.GetSkill(level);
            if (skillID == -1) {
                Clear();
                return;
            }
            SetSkill(skillID);
        }

        private Workshop workshop {
			get {
                // The selected character's HomeWorkshop is narrowed to a byte before it is cast to
                // Workshop.
                return (Workshop)(byte)SelectCharacterGame.Instance().PlayerCharacters.SelectedCharacter().HomeWorkshop;
            }
        }

        private int playerLevel
        {
            get
            {
                // The level comes from the live avatar first, then from the saved player, and
                // falls back to 1.
                if (NetworkGame.Instance().Avatar != null && NetworkGame.Instance().Avatar.character != null)
                {
                    return NetworkGame.Instance().Avatar.character.level;
                }
                else if (GameData.instance.savedPlayer != null && GameData.instance.savedPlayer.character != null)
                {
                    return GameData.instance.savedPlayer.character.level;
                }
                return 1;
            }
        }

        private void SetSkill(int skillID)
        {
            skillButton.onClick.RemoveAllListeners();
            // Listeners are replaced rather than added, so re-enabling does not stack click
            // handlers; the lambda captures this skillID.
            skillButton.onClick.AddListener(() => {
                Debug.Log(string.Format("selected skill = {0}", skillID.ToString("X8")).Color("lightblue"));
                GetComponentInParent<SkillLineView>().SelectSkill(skillID);
            });

            Color drawColor = Color.white;
            switch (GetSkillStatus(skillID))
            {
			case PlayerSkillStatus.Installed:
					drawColor = Utils.RGB(253, 150, 28);
                    skillStatus.text = mStrInstalled;
                    break;
                case PlayerSkillStatus.Unlocked:
                    drawColor = Color.white;
                    skillStatus.text = mStrUnlocked;
                    break;
                case PlayerSkillStatus.Locked:
                    drawColor = Utils.RGB(100, 100, 100);
                    skillStatus.text = mStrLocked;
                    break;
            }
            // The level_short resource is used as a composite format string, with level as
            // argument {0}.
            levelText.text = String.Format(mStrResLevelShort, level);
            levelText.color = drawColor;
            skillStatus.color = drawColor;
            skillIcon.color = drawColor;
            skillIcon.overrideSprite = Game.Space.Singleton<global::NRes>.Get.sprites.SpriteSkill(
                CommonUtils.RaceForWorkshop(workshop), skillID);
        }

        private void Clear()
        {
            var drawColor = Color.green;
            // An empty cell is green when the player has reached its level and red otherwise.
            if (playerLevel < level) { drawColor = Color.red; }
            levelText.text = String.Format(mStrResLevelShort, level);
            levelText.color = drawColor;
            skillStatus.text = String.Empty;
            skillIcon.overrideSprite = Game.Space.Singleton<global::NRes>.Get.sprites.TransparentSprite();
            skillButton.onClick.RemoveAllListeners();
        }

        public PlayerSkillStatus GetSkillStatus(int skillID)
        {
            // The first ship slot whose module carries this skill marks it as Installed, whatever
            // the player's level.
            foreach (var slot in GameData.instance.ship.ShipModel.slots)
            {
				if (slot.HasModule && slot.Module.HasSkill && slot.Module.skill == skillID) {
					return PlayerSkillStatus.Installed;
				}
            }
            // A skill not found on the ship is Unlocked once the player's level reaches this
            // cell's level; for example, a player at level 5 sees level 5 as unlocked and level 6
            // as locked.
            if (playerLevel >= level)
                return PlayerSkillStatus.Unlocked;
            return PlayerSkillStatus.Locked;
        }
    }
}
