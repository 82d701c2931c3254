/*
 * Shows the description of the skill picked in a skill list; SkillView cells call SelectSkill when
 * clicked. Enabling the view closes the wait panel and clears the text.
 */
using Nebula.Client;
using Nebula.Client.Res;
using Nebula.Mmo.Games;
using UnityEngine;

namespace Nebula.UI
{
    public class SkillLineView : MonoBehaviour
    {
        public UnityEngine.UI.Text selectedSkillDescription;

        void OnEnable()
        {
			Game.Space.Singleton<MainCanvas>.Get.Destroy(CanvasPanelType.WaitView);
			selectedSkillDescription.text = string.Empty;
        }

		public void SelectSkill(int skillID)
		{
			Debug.Log(string.Format("Selected skill = {0}", skillID.ToString("X8")).Color("lime"));

			// Ids of zero or below are ignored and keep the previous text; an id with no skill
			// data clears the text.
			if (skillID > 0) {
				var skillData = Game.Space.Singleton<global::NRes>.Get.raw.SkillData(skillID);
				if (skillData != null) {
					selectedSkillDescription.text = Game.Space.Singleton<global::NRes>.Get.strings.skillDescriptionResolver
						.Resolve(NetworkGame.playerRace, Game.Space.Singleton<global::NRes>.Get.raw.SkillData(skillID));
				}
				else {
					selectedSkillDescription.text = string.Empty;
				}
			}
		}
    }
}
