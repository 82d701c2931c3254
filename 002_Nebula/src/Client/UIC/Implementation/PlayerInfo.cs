/*
 * Each IPlayerInfo setter stores its value in a backing field and then writes it straight to its
 * matching UI element, skipping any element left unassigned. Health and energy are shown as pairs.
 * Setting either the current or the maximum value redraws both the "current/max" text and the fill
 * bar from the two stored fields, so a frame between the two sets shows the old other half. A view
 * message starts a countdown that Update runs down each frame before the energy colour goes back
 * to white.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Client.UIC.Implementation
{
    /// <summary>
    /// The player panel: it keeps the values it is given and shows them in its texts, images and
    /// bars (each optional). The "low_energy" message shows the energy in red for a moment.
    /// </summary>
    public class PlayerInfo : Nebula.UI.BaseView, IPlayerInfo
    {
        /// <summary>
        /// A second "low_energy" inside this time restarts the full second; it does not add to what
        /// is left.
        /// </summary>
        private const float LOW_ENERGY_SECONDS = 1f;

        public Image avatarImage;
        public Text nameText;
        public Text levelText;
        public Image expProgress;
        public Text hpText;
        public Image hpProgress;
        public Text energyText;
        public Image energyProgress;
        public Text speedText;
        public Text positionText;

        private Sprite mAvatar;
        private string mName;
        private int mLevel;
        private float mProgressExp;
        private int mCurentHP;
        private int mMaxHP;
        private int mCurentEnergy;
        private int mMaxEnergy;
        private float mSpeed;
        private string mPosition;
        /// <summary>
        /// Seconds of red still to show; zero or below means Update has nothing to count down.
        /// </summary>
        private float mLowEnergyTimer;

        public Sprite Avatar
        {
            get { return mAvatar; }
            set { mAvatar = value; if (avatarImage) avatarImage.overrideSprite = value; }
        }

        public string Name
        {
            get { return mName; }
            set { mName = value; if (nameText) nameText.text = value; }
        }

        public int Level
        {
            get { return mLevel; }
            set { mLevel = value; if (levelText) levelText.text = value.ToString(); }
        }

        public float ProgressExp
        {
            get { return mProgressExp; }
            // The value is used directly as the fill fraction, so 0.25 fills a quarter of the bar.
            set { mProgressExp = value; if (expProgress) expProgress.fillAmount = value; }
        }

        public int CurentHP
        {
            get { return mCurentHP; }
            set { mCurentHP = value; ShowHP(); }
        }

        public int MaxHP
        {
            get { return mMaxHP; }
            set { mMaxHP = value; ShowHP(); }
        }

        public int CurentEnergy
        {
            get { return mCurentEnergy; }
            set { mCurentEnergy = value; ShowEnergy(); }
        }

        public int MaxEnegry
        {
            get { return mMaxEnergy; }
            set { mMaxEnergy = value; ShowEnergy(); }
        }

        public float Speed
        {
            get { return mSpeed; }
            // One decimal place, rounded: 12.36 shows as "12.4".
            set { mSpeed = value; if (speedText) speedText.text = value.ToString("0.0"); }
        }

        public string Position
        {
            get { return mPosition; }
            set { mPosition = value; if (positionText) positionText.text = value; }
        }

        public override void OnViewMessage(string msg)
        {
            if (msg == "low_energy")
            {
                mLowEnergyTimer = LOW_ENERGY_SECONDS;
                // Only Update sets the colour back, once the timer runs out.
                SetEnergyColor(Color.red);
            }
        }

        void Update()
        {
            if (mLowEnergyTimer > 0f)
            {
                mLowEnergyTimer -= Time.deltaTime;
                // The timer is now at or below zero, so the outer check fails from the next frame
                // on and white is set only once.
                if (mLowEnergyTimer <= 0f)
                {
                    SetEnergyColor(Color.white);
                }
            }
        }

        private void SetEnergyColor(Color color)
        {
            if (energyText) energyText.color = color;
            if (energyProgress) energyProgress.color = color;
        }

        private void ShowHP()
        {
            if (hpText) hpText.text = string.Format("{0}/{1}", mCurentHP, mMaxHP);
            // With 30 of 120 the bar fills 0.25; values above the maximum or below zero clamp to 1
            // or 0, and a maximum of 0 gives an empty bar instead of dividing by zero.
            if (hpProgress) hpProgress.fillAmount = mMaxHP > 0 ? Mathf.Clamp01((float)mCurentHP / mMaxHP) : 0f;
        }

        private void ShowEnergy()
        {
            if (energyText) energyText.text = string.Format("{0}/{1}", mCurentEnergy, mMaxEnergy);
            if (energyProgress) energyProgress.fillAmount = mMaxEnergy > 0 ? Mathf.Clamp01((float)mCurentEnergy / mMaxEnergy) : 0f;
        }
    }
}
