/*
 * Shows one context tip's text and optional sprite. A tip without an image gets a transparent
 * sprite. A null tip clears the text too, so no stale content remains.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Space;
using Nebula.UI.Base;

namespace Nebula.UI {
	public class ContextTipView : MonoBehaviour {

		public Text text;
		public Image image;

		public void SetTip(ContextTipsBase.Data data) {
			if (data != null) {
				text.text = data.text;
				if (data.hasImage) {
					image.overrideSprite = data.sprite;
				} else {
					image.overrideSprite = NRes.Get.sprites.TransparentSprite();
				}
			} else {
				Clear();
			}
		}

		void Clear() {
			text.text = string.Empty;
			image.overrideSprite = NRes.Get.sprites.TransparentSprite();
		}

	}
}
