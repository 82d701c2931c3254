/*
 * Shows one found member's workshop icon and level, with the level computed from experience. A
 * null member clears both to a transparent sprite and empty text.
 */
using Game.Space;
using Nebula.Client.Groups;
using UnityEngine;
using UnityEngine.UI;

namespace Nebula.UI
{
	public class FoundedMemberView : MonoBehaviour
	{
		public Image workshopImage;
		public Text levelText;
		private FoundedMember mMember;

		public void SetMember(FoundedMember member)
		{
			mMember = member;
			if (member != null)
			{
				workshopImage.overrideSprite = NRes.Get.sprites.WorkshopSprite(member.workshop);
				levelText.text = NRes.Get.raw.Leveling.LevelForExp(member.exp).ToString();
			}
			else
			{
				Clear();
			}
		}

		private void Clear()
		{
			workshopImage.overrideSprite = NRes.Get.sprites.TransparentSprite();
			levelText.text = string.Empty;
		}
	}
}
