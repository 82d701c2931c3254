/*
 * Shows the localized name of this object's ship slot type, based on the player's workshop. The
 * text is filled on the first enable only and is not refreshed after that.
 */
using Nebula.Mmo.Games;
using UnityEngine;
using UnityEngine.UI;

namespace Nebula.UI
{
    public class ModuleTypeSkillView : MonoBehaviour
    {
		public Common.ShipModelSlotType slotType;
		public Text moduleNameText;

		private bool textLocalized = false;

		private void LocalizeText()
		{
			if (!textLocalized) {
				textLocalized = true;
				moduleNameText.text = Game.Space.Singleton<NRes>.Get.strings.SlotTypeName(slotType, NetworkGame.playerWorkshop);
			}
		}

        private void OnEnable()
        {
			LocalizeText ();
        }
    }
}
