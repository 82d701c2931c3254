using System.Collections;
using Nebula.Client;
using UnityEngine;

namespace Nebula.Effects
{
    /// <summary>
    /// The hitting phase of a projectile: started by its first phase, it flies to the target and on
    /// arrival shows the shot's damage on the target (unless hidden) and explodes. The damage is the
    /// shot's, or the part given to Init.
    /// </summary>
    public class BulletSecondPhase : MonoBehaviour
    {
        protected FireShotEventInfo mFire;
        protected float mDamage;
        protected bool mIsPlayerClass = true;
        protected float mSpeed = 1f;
        protected GameObject mEffect;
        protected GameObject mTarget;
        protected BulletType mBulletTypeSecond;
        protected MyTools.SplashDamage mSplashSecond;
        protected bool mStarted;
        protected bool mEnded;
        /// <summary>The beam lines of the phase (GameObjects).</summary>
        protected ArrayList mLines = new ArrayList();

        private bool mShowDmg = true;

        /// <summary>Takes the shot; a negative damage means the shot's whole damage.</summary>
        public void Init(FireShotEventInfo fire, float damage = -1f, bool isPlayerClass = true)
        {
            mFire = fire;
            mDamage = damage >= 0f ? damage : (fire != null ? fire.damage : 0f);
            mIsPlayerClass = isPlayerClass;
        }

        public void SetEffect(GameObject effect)
        {
            mEffect = effect;
            if (effect != null)
            {
                mLines.Add(effect);
            }
        }

        public void SetSpeed(float speed)
        {
            mSpeed = speed;
        }

        public void HideDmgMsg()
        {
            mShowDmg = false;
        }

        public bool GetShowDmg()
        {
            return mShowDmg;
        }

        public GameObject GetTarget()
        {
            return mTarget;
        }

        /// <summary>Called by the first phase when it reaches the target.</summary>
        public void StartPhase(GameObject target, BulletType type, MyTools.SplashDamage splash)
        {
            mTarget = target;
            mBulletTypeSecond = type;
            mSplashSecond = splash;
            mStarted = true;
        }

        public virtual void FixedUpdate()
        {
            if (!mStarted || mEnded)
            {
                return;
            }
            if (mTarget == null)
            {
                EndEffect(false);
                return;
            }
            transform.position = Vector3.MoveTowards(transform.position, mTarget.transform.position, mSpeed * 50f * Time.deltaTime);
            if (Vector3.Distance(transform.position, mTarget.transform.position) < 0.5f)
            {
                EndEffect(true);
            }
        }

        /// <summary>Ends the phase; on a hit the damage shows over the target and the bullet explodes there by its type.</summary>
        public void EndEffect(bool hit)
        {
            if (mEnded)
            {
                return;
            }
            mEnded = true;
            mStarted = false;
            if (hit && mShowDmg && mTarget != null)
            {
                var target = mTarget.GetComponent<BaseSpaceObject>();
                if (target != null)
                {
                    bool hitted = mFire == null || mFire.isHitted;
                    bool critical = mFire != null && mFire.isCritical;
                    MyTools.AddDamageMassage(target, mDamage, hitted, false, critical);
                }
            }
            if (hit && mTarget != null)
            {
                MyTools.ExplosionCall(mShowDmg, mFire, mTarget, 1, mBulletTypeSecond, mSplashSecond, Vector3.zero, false);
            }
            if (mEffect != null)
            {
                mEffect.SetActive(false);
            }
        }
    }
}
