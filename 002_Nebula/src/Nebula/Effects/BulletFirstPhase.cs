using UnityEngine;

namespace Nebula.Effects
{
    /// <summary>
    /// The flying phase of a projectile: after a delay it flies to the target for a time and then
    /// starts the second phase with its bullet type and splash.
    /// </summary>
    public class BulletFirstPhase : MonoBehaviour
    {
        protected GameObject mEffect;
        protected bool mHideEffectOnEnd;
        protected BulletType mBulletType;
        protected MyTools.SplashDamage mSplash;
        protected BulletSecondPhase mSecondPhase;
        protected GameObject mTarget;
        protected float mDelay;
        protected float mTime;
        protected float mTimer;
        protected bool mStarted;
        protected bool mEnded;

        public void SetBulletType(BulletType type)
        {
            mBulletType = type;
        }

        public void SetSplash(float damage = 0f, bool crit = false, float times = 1f, bool ringOnly = true)
        {
            mSplash = new MyTools.SplashDamage(times, damage, crit, ringOnly);
        }

        public void SetSplash(MyTools.SplashDamage splash)
        {
            mSplash = splash;
        }

        /// <summary>The visual of the phase; with hideOnEnd it is hidden when the phase ends.</summary>
        public void SetEffect(GameObject effect, bool hideOnEnd)
        {
            mEffect = effect;
            mHideEffectOnEnd = hideOnEnd;
        }

        public GameObject GetEffect()
        {
            return mEffect;
        }

        /// <summary>Starts the flight after delay; it takes time seconds and then starts the second phase.</summary>
        public void StartPhase(float delay, BulletSecondPhase second, float time, GameObject target)
        {
            mDelay = delay;
            mSecondPhase = second;
            mTime = time;
            mTarget = target;
            mTimer = 0f;
            mStarted = true;
        }

        protected virtual void Update()
        {
            if (!mStarted || mEnded)
            {
                return;
            }
            mTimer += Time.deltaTime;
            if (mTimer < mDelay)
            {
                return;
            }
            float flight = mTimer - mDelay;
            if (mTarget != null && mTime > 0f)
            {
                transform.position = Vector3.Lerp(transform.position, mTarget.transform.position, Mathf.Clamp01(flight / mTime));
            }
            if (flight >= mTime)
            {
                EndPhase();
            }
        }

        protected virtual void EndPhase()
        {
            mEnded = true;
            if (mSecondPhase != null)
            {
                mSecondPhase.StartPhase(mTarget, mBulletType, mSplash);
            }
            if (mHideEffectOnEnd && mEffect != null)
            {
                mEffect.SetActive(false);
            }
        }
    }
}
