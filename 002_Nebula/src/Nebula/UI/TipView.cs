/*
 * Shows one help tip with text, a picture and a close button, and closes itself after the interval
 * given in its data. Setup routes to Init for a usable tip and to Clear otherwise. Both close
 * paths run the data's close action, remove the tip from the parent container by id and destroy
 * this object.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Game.Space;
using Nebula.Client.Help;
using Nebula.Mmo.Games;
using Nebula.Resources;

namespace Nebula.UI
{
	public class TipView : MonoBehaviour 
	{
        public Button button;
        public Text text;
		public Image image;

		public class Data
		{
			public float interval;
			public TipInfo tip;
			public Action<TipInfo> closeAction;
		}
				
		private TipInfo mTip;
		private TipView.Data mData;
		private bool mStarted;
		private float mTimer;

		private TipViewContainer mParent;

		public void Setup(object objData, TipViewContainer parent)
		{
			mParent = parent;

			if (objData == null)
			{
				Clear();
			}
			else
			{
				mData = objData as TipView.Data;
				mTip = mData.tip;

				if (mTip == null)
				{
					Clear();
				}
				else
				{
					Init();
				}
			}
		}

		private void Init()
		{
			if (AudioControloller.Get)
				AudioControloller.Get.PlayUI(UISoundType.Notification);

			string txt = NRes.Get.strings.Get(mTip.textId);
			// Only tip "t001" formats the character name, in green, into its localized text.
			if (mTip.id == "t001")
				txt = string.Format(txt, SelectCharacterGame.characterName.Color(Color.green));
			text.text = txt;

			image.overrideSprite = NRes.Get.sprites.GetTipSprite(mTip);

			// prepare action:

			button.SetSingleListener(() =>
			{
				if (mData.closeAction != null)
					mData.closeAction(mTip);

				mParent.RemoveView(mData.tip.id);

				Destroy(this.gameObject);
			});

			// The countdown starts only in Init, so a cleared view never closes on a timer.
			mTimer = mData.interval;
			mStarted = true;
		}

		void Update () 
		{
			if (mStarted)
			{
				mTimer -= Time.deltaTime;
				if (mTimer <= 0f)
				{
					mStarted = false;

					if (mData.closeAction != null)
						mData.closeAction(mTip);

					mParent.RemoveView(mData.tip.id);

					Destroy(this.gameObject);
				}
			}
		}

		private void Clear()
		{
            text.text = string.Empty;
			image.overrideSprite = NRes.Get.sprites.TransparentSprite();

            button.SetSingleListener(() =>
            {
                // Without tip data there is no id to remove, so only the tip panel is destroyed
                // through the main canvas.
                if (mData != null && mData.tip != null)
                    mParent.RemoveView(mData.tip.id);

                MainCanvas.Get.Destroy(CanvasPanelType.TipView);
            });
		}
	}
}
