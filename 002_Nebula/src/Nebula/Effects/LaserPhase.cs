/*
 * Drives one beam shot from a start object to a target. Init reads the shot's damage, crit, miss
 * and hit-allowed flags, SetTarget gathers the target's shield effects, and StartPhase enables the
 * component and aims the line. Update re-aims each frame and runs three timed stages: a delay, a
 * visible stage in which the hit is applied once and the line may pulse and scroll, and a stage
 * with the line hidden. A separate overall timer calls EndEffect, which notifies the gathered
 * shields and schedules this object and its parent for destruction. Init must run before
 * SetTarget, because SetTarget reads the miss and hit-allowed flags.
 */
using Nebula.Client;
using UnityEngine;
using Nebula.Effects;
using static MyTools;

namespace Nebula.Effects
{
    public class LaserPhase : MonoBehaviour
    {
        private GameObject mTarget;
        protected Vector3 mTargetOffset;
        public Vector3 GetTargetOffset() { return mTargetOffset; }

        private GameObject mLineStartPos;
        private BulletType mBulletType;
        ShieldEffect[] mTargetBuf;


        private LineRenderer mLine;
        private GameObject mEffectContainer;
        private Material mLineMat;
        private float mDamage;
        private bool mIsCrit;
        private bool mIsMiss;
        /// <summary>
        /// Cleared by HideDmgMsg; it suppresses the floating damage text and is passed on to the
        /// explosion calls.
        /// </summary>
        private bool mShowDmgMessage = true;

        public void SetBulletType(BulletType type) { mBulletType = type; }

        private float mPulsarTimer;
        private float mPulsarStartTimer;
        private bool mIsPulsar;

        public void SetPulsar(float period)
        {
            // Period in seconds between toggles of the line while it is visible.
            mPulsarStartTimer = period;
            mPulsarTimer = period;
            mIsPulsar = true;
        }


        public void HideDmgMsg()
        {
            mShowDmgMessage = false;
        }

        ValueByTwoPoint mVelValue;

        public void SetVelValue(ValueByTwoPoint val)
        {
            mVelValue = val;
        }

        SplashDamage mSplash;


        public void SetSplash(float damage = 0, bool crit = false, float times = 1, bool ringOnly = true)
        {
            // When this is set and the shot did not miss, StartHitEffect starts one delayed
            // explosion per GetTimes.
            mSplash = new SplashDamage(times, damage, crit, ringOnly);
        }

        public void SetTargetOffset(Vector3 offset)
        {
            mTargetOffset = offset;
        }

        public void SetTarget(GameObject targ)
        {

            mTarget = targ;
            BaseSpaceObject baseObject = targ.GetComponent<BaseSpaceObject>();
            object smallShieldEffect = baseObject.GetSkillFromList("SmallShield");
            object shieldEffect = baseObject.GetSkillFromList("Shield");
            // The target is stored even on a miss or a disallowed hit, but then no shields are
            // collected and mTargetBuf stays null, so the beam stops at the default radius.
            if (mIsMiss || !mHitIsAllow) return;
            if (smallShieldEffect != null && shieldEffect != null)
            {
                mTargetBuf = new ShieldEffect[2];

            }
            else
            {
                // With one or no shield present the array has one slot, which stays null when
                // neither skill is found.
                mTargetBuf = new ShieldEffect[1];

            }
            int i = 0;
            if (shieldEffect != null)
            {
                mTargetBuf[i] = shieldEffect as ShieldEffect;
                i++;

            }
            if (smallShieldEffect != null)
            {
                mTargetBuf[i] = smallShieldEffect as ShieldEffect;

            }
          


        }

        public GameObject GetLine()
        {
            return mLine.gameObject;

        }

        public void InitLine(GameObject lineOffset, bool active = false)
        {
            // The LineRenderer must sit on a child named "Line"; without it mLine stays null and
            // the line-drawing steps are skipped.
            GameObject line = this.gameObject.GetChildrenWithName("Line");
            if (line != null)
            {
                line.SetActive(active);
                mLine = line.GetComponent<LineRenderer>();
            }
            mLineStartPos = lineOffset;

        }

        void ActiveLine(bool b)
        {
            if (mLine != null && mLine.gameObject.activeSelf != b) mLine.gameObject.SetActive(b);

        }

        public GameObject GetTarget()
        {
            return mTarget;
        }

        public void SetEnable(bool b)
        {
            this.enabled = b;
            if (mEffectContainer != null) mEffectContainer.SetActive(b);
        }
        public void SetEffect(GameObject effect)
        {
            mEffectContainer = effect;
        }

        /// <summary>
        /// Overall lifetime in seconds before EndEffect; the two line timers below run inside it,
        /// the second starting once the first reaches zero.
        /// </summary>
        float mTimer = 2.0f;
        float mTimerLine = 0.7f;
        float mTimerLineEnd = 0.6f;

        public void Init(FireShotEventInfo fire, float Timer, float LineBeginTimer, float LineEndTimer, GameObject lineOff, BulletType _type = BulletType.explosion, float dmg = -1, bool LineActive = false)
        {
            mFire = fire;
            mTimer = Timer;
            mTimerLine = LineBeginTimer;
            mTimerLineEnd = LineEndTimer;
            if (fire != null)
            {
                mIsCrit = fire.isCritical;
                mDamage = fire.damage;
                if (fire != null) mIsMiss = !fire.isHitted;

                mHitIsAllow = fire.isHitAllowed;
            }
            // A value of -1 means no override; any other value replaces the damage taken from the
            // fire event.
            if (dmg != -1) mDamage = dmg;
            InitLine(lineOff, LineActive);
            mBulletType = _type;
            if (mIsMiss)
            {
                // On a miss the aim point is moved off the target by whole units, each axis from
                // -10 to 9, since the integer overload of Random.Range excludes the upper bound.
                SetTargetOffset(new Vector3(Random.Range(-10, 10), Random.Range(-10, 10), Random.Range(-10, 10)));
            }

            if (mLine != null)
            {
                mLineMat = mLine.materials[0];

            }

        }



        private FireShotEventInfo mFire;
        bool mHitIsAllow = true;
        public void StartPhase()
        {
            SetEnable(true);
            SetLookToTarget();
        }
        void SetLookToTarget()
        {
            if (mTarget == null || mLineStartPos == null) return;
            // The beam stops short of the target by this radius: 5 units by default, or the
            // largest buffered shield radius, which is 0 if every slot is null.
            float radius = 5f;
            if (mHitIsAllow && mTargetBuf != null && mTargetBuf.Length > 0)
            {
                float shieldRadius = 0f;
                for (int i = 0; i < mTargetBuf.Length; i++)
                {
                    if (mTargetBuf[i] != null && mTargetBuf[i].GetRadius() > shieldRadius)
                        shieldRadius = mTargetBuf[i].GetRadius();
                }
                radius = shieldRadius;
            }

            Vector3 targPos = mTarget.transform.position + mTargetOffset;
            // Example: a start at (0,0,100), an aim point at the origin and a radius of 5 give an
            // end point of (0,0,5).
            Vector3 offs = (mLineStartPos.transform.position - targPos).normalized * radius;
            if (mLine != null)
            {
                mLine.SetPosition(0, mLineStartPos.transform.position);
                mLine.SetPosition(1, targPos + offs);
            }

        }


        public virtual void Update()
        {
            // Losing either end ends the effect at once.
            if (mTarget == null || mLineStartPos == null)
            {
                EndEffect();
                return;
            }
            SetLookToTarget();
            if (mTimerLine > 0)
            {
                mTimerLine -= Time.deltaTime;
            }
            else if (mTimerLineEnd > 0)
            {

                // Guarded by mHitEffect, so the hit is applied only on the first frame of the
                // visible stage.
                StartHitEffect();
                ActiveLine(true);

                mTimerLineEnd -= Time.deltaTime;
                if (mIsPulsar)
                {
                    if (mPulsarTimer > 0)
                    {
                        mPulsarTimer -= Time.deltaTime;
                    }
                    else
                    {
                        mPulsarTimer = mPulsarStartTimer;
                        mLine.gameObject.SetActive(!mLine.gameObject.ActivateSelf());
                    }
                }

                if (mVelValue != null && mLineMat != null)
                {
                    mVelValue.Update();
                    // The value from mVelValue stretches the texture horizontally, animating the
                    // beam's material.
                    mLineMat.mainTextureScale = new Vector2(mVelValue.GetValue(), 1f);
                }

            }
            else
            {

                ActiveLine(false);
            }



            if (mTimer > 0)
            {
                mTimer -= Time.deltaTime;
            }
            else
            {
                EndEffect();
            }

        }


         Vector3 GetTargetBound()
        {
            // Uses the same radius rule as SetLookToTarget but without mTargetOffset; the result
            // is the offset vector from the target toward the start, which is handed to the
            // explosion calls.
            if (mTarget == null || mLineStartPos == null)
                return new Vector3(0f, 0f, 0f);
            float radius = 5f;
            if (mHitIsAllow && mTargetBuf != null && mTargetBuf.Length > 0)
            {
                float shieldRadius = 0f;
                for (int i = 0; i < mTargetBuf.Length; i++)
                {
                    if (mTargetBuf[i] && mTargetBuf[i].GetRadius() > shieldRadius)
                        shieldRadius = mTargetBuf[i].GetRadius();
                }
                radius = shieldRadius;
            }

            Vector3 targPos = mTarget.transform.position;
            Vector3 offs = (mLineStartPos.transform.position - targPos).normalized * radius;
            return offs;
        }

        bool mHitEffect = false;
        public void StartHitEffect()
        {
            if (!mHitEffect)
            {
                // The flag is set before the early return, so a miss or a lost target still uses
                // up the single hit.
                mHitEffect = true;
                if (mTarget == null || mIsMiss) return;
                Vector3 v = GetTargetBound();

                BaseSpaceObject targ = mTarget.GetComponent<BaseSpaceObject>();
                if (mShowDmgMessage) targ.AddDamageMassage(mDamage, !mIsMiss, false, mIsCrit);
                MyTools.ExplosionCall(mShowDmgMessage, mFire, mTarget, 1, mBulletType, null, v, false);
                if (mSplash != null && !mIsMiss)
                {
                    for (int i = 0; i < mSplash.GetTimes(); i++)
                    {
                        // The coroutines run on the target's component, so they continue after
                        // this beam is destroyed but stop with the target.
                        targ.StartCoroutine(MyTools.ExplosionCallByTimer(i, mShowDmgMessage, mFire, mTarget, 6, mBulletType, mSplash, v, false));
                    }

                }

            }
        }

        public void EndEffect()
        {
            if (mTarget != null && mTargetBuf != null && mHitIsAllow)
            {
                for (int i = 0; i < mTargetBuf.Length; i++)
                {
                    if (mTargetBuf[i] != null)
                    {
                        // Each shield gets Hit with this beam's transform and its own transform.
                        mTargetBuf[i].Hit(this.transform, mTargetBuf[i].gameObject.transform);
                    }
                }
            }
            if (mLine) mLine.gameObject.SetActive(false);
            Destroy(this.gameObject, 0.5f);
            // Requires a parent transform; both objects are removed after 0.5 seconds.
            Destroy(this.transform.parent.gameObject, 0.5f);
        }



        protected float targetDistance
        {
            get
            {
                // Distance from this object to the aimed point, including mTargetOffset.
                return Vector3.Distance(mTarget.transform.position + mTargetOffset, this.transform.position);
            }
        }
    }
}
