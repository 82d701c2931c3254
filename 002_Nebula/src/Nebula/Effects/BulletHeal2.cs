/*
 * Fires a repeating series of pulses from a source toward a target, each pulse a copy of the child
 * "effect" that carries a BulletHeal2_1 and flies along this object's local z. Init stores both
 * ends, the start delay, the end time and the interval between pulses; the setters adjust speed,
 * type, stacking, looping and start-from-end behaviour before pulses spawn. Update aims the
 * object, waits out the start delay, then calls StartPart once per interval until the end timer
 * runs out. After InitDmg, each pulse calls back on arrival through HitShield and StartHitEffect,
 * which play shield hits, the damage message and explosions, with optional repeated splash
 * explosions.
 */
using UnityEngine;
using Nebula;
using Nebula.Client;

namespace Nebula.Effects
{
	public class BulletHeal2 : MonoBehaviour 
	{
		protected GameObject mTarget;
		protected GameObject mSource;
		protected GameObject mEffect;
		protected float mTimer;
		protected float mFullTimer;
		protected float mStartTimer;
		protected float mEndTimer;
		protected float mSpeed = 50;
		protected bool mLoop = false;
		protected int mType = 0;
		protected bool mStackParts = false;
        protected BulletType mBulletType;
		/// <summary>
		/// Shield skills found on the target by SetTarget, "Shield" first, then "SmallShield".
		/// </summary>
		private ShieldEffect[] mTargetBuf;
		private float mDamage = 0;
        private bool mIsCrit = false;
		private bool mIsMiss = false;
		private FireShotEventInfo mFire = null;
		/// <summary>
		/// Cleared after the first damage message, so later pulses hitting the same target show no
		/// further message.
		/// </summary>
		private bool mShowDmgMessage = true;
		private MyTools.SplashDamage mSplash = null;
		private bool mIsDamage = false;
		protected Vector3 mTargetOffset = new Vector3(0, 0, 0); 
		private bool mFromEnd = false;
		private bool mHitIsAllow = true;
		/* Shortcut methods */
		public void SetStackParts()
		{
			mStackParts = true;
		}
		public void SetSpeed(float speed)
		{
			mSpeed = speed;
		}

		public void SetType(int n)
        {
			mType = n;
		}

        public void SetLoop()
        {
			mLoop = true;
		}

		public Vector3 GetTargetOffset()
		{
			return mTargetOffset; 
		}

		public void SetBulletType(BulletType type)
		{
			mBulletType = type;
		}

		public void SetStartFromEnd()
		{
			mFromEnd = true;
		}

		public void HideDmgMsg()
		{
			mShowDmgMessage = false;
		}

		public void SetSplash(float damage = 0, bool crit = false, float times = 1, bool ringOnly = true)
		{
			mSplash = new MyTools.SplashDamage(times, damage, crit, ringOnly);
		}

		public void SetTargetOffset(Vector3 offset)
		{
			mTargetOffset = offset;
		}

		public void SetTarget(GameObject targ)
		{
			mTarget = targ;
			var baseObject = targ.GetComponent<BaseSpaceObject>();
			var smallShieldEffect = baseObject.GetSkillFromList("SmallShield");
			var shieldEffect = baseObject.GetSkillFromList("Shield");
			// A miss or a disallowed hit returns before the shield buffer is built.
			if(mIsMiss || !mHitIsAllow)
				return;
			if(smallShieldEffect != null && shieldEffect != null)
			{
				// Two slots only when both shields exist; with one or none there is a single slot,
				// which stays null when the target has no shield.
				mTargetBuf = new ShieldEffect[2];
			} else {
				mTargetBuf = new ShieldEffect[1];
			}
			int counter = 0;
			if(shieldEffect != null)
			{
				mTargetBuf[counter] = shieldEffect as ShieldEffect;
				counter++;
			}

			if(smallShieldEffect != null)
			{
				mTargetBuf[counter] = smallShieldEffect as ShieldEffect;
			}
		}

		public void InitDmg(FireShotEventInfo fire, float dmg = -1, BulletType _type = BulletType.explosion)
		{
			mIsDamage = true;
			mFire = fire;
			mBulletType = _type;
			if(mFire != null)
			{
				mIsCrit = fire.isCritical;
				mDamage = fire.damage;
				mIsMiss = !fire.isHitted;
				mHitIsAllow = fire.isHitAllowed;
			}
			// -1 means no override, so any other dmg, zero included, replaces the fire event's
			// damage.
			if(dmg != -1)
			{
				mDamage = dmg;
			}
			if(mIsMiss)
				SetTargetOffset(new Vector3(Random.Range(-10, 10), Random.Range(-10, 10), Random.Range(-10, 10)));
			// Rebuilds the shield buffer now that the miss and hit flags are known, for the case
			// where the target was set before InitDmg.
			if(mTarget)
                SetTarget(mTarget);
		}

        Vector3 GetTargetBound()
        {
			if (mTarget == null || mSource == null)
			{
				return new Vector3(0, 0, 0);
			}

			// Without shields the hit point sits 5 units from the target centre; with shields it
			// moves out to the largest shield radius.
			float radius = 5;
			if(mHitIsAllow && mTargetBuf != null && mTargetBuf.Length > 0)
			{
				float shieldRadius = 0;
				for(int i = 0; i < mTargetBuf.Length; i++)
				{
					if(mTargetBuf[i])
					{
						if(mTargetBuf[i].GetRadius() > shieldRadius)
						{
							shieldRadius = mTargetBuf[i].GetRadius();
						}
					}
				}

				radius = shieldRadius;
			}

			var targetPos = mTarget.transform.position;
            // The result is an offset from the target centre toward the source, not a world
            // position: a source straight above the target with a shield radius of 20 gives (0,
            // 20, 0).
            var fromCenterToSourse = (mSource.transform.position - targetPos).normalized * radius;
            return fromCenterToSourse;
        }

		public void StartHitEffect()
        {
			if (mTarget == null || mSource == null || mIsMiss)
			{
				return;
			}
            var startHit = GetTargetBound();
			var targ = mTarget.GetComponent<BaseSpaceObject>();
            if(mShowDmgMessage)
            {
                MyTools.AddDamageMassage(targ, mDamage, !mIsMiss, false, mIsCrit);
				// The damage number is shown once, and the flag is cleared before the explosion
				// calls below, so they receive false.
				mShowDmgMessage = false;
            }

            MyTools.ExplosionCall(mShowDmgMessage, mFire, mTarget, 1, mBulletType, null,startHit, false);

            if(mSplash != null && !mIsMiss)
            {
                for (int i = 0; i < mSplash.GetTimes(); i++)
                {
                    // Each splash repeat runs as a coroutine on the target's object, receiving its
                    // index i and the splash data.
                    targ.StartCoroutine(MyTools.ExplosionCallByTimer(i, mShowDmgMessage, mFire, mTarget, 6, mBulletType, mSplash, startHit, false));
                }
            }
        }

		public void HitShield()
        {
			if(mTarget != null && mTargetBuf != null && mHitIsAllow)
			{
				for(int i = 0; i < mTargetBuf.Length; i++)
				{
					if(mTargetBuf[i] != null)
					{
						mTargetBuf[i].Hit(transform, mTargetBuf[i].gameObject.transform);
					}
				}
			}
		}

		public void SetPoints(GameObject trg, GameObject src)
		{
			mTarget = trg;
			mSource = src;
		}

		public void Init(GameObject trg, GameObject src, float startTime, float endTime, float time)
		{
			mTarget = trg;
			mSource = src;
			mEndTimer = endTime;
			mStartTimer = startTime;
			mFullTimer = time;
			mTimer = 0;
			mEffect = SpaceExtensions.GetChildrenWithName(gameObject, "effect");
			mEffect.SetActive(false);
		}
	
		private void End() 
		{
			// The object stays while it has more than one child, so spawned pulses finish before
			// it is destroyed.
			if(transform.childCount == 1)
			{
				Destroy(gameObject);
			}
		}

		private BulletHeal2_1 StartPart()
		{
			float offset = 0;
			if(mStackParts){
				// With stacking, child 1 is taken as the lead pulse; once it has travelled the
				// full source–target distance, no new pulse is made and null is returned.
				if(transform.childCount > 1)
				{
					Vector3 firstPulsePosition = transform.GetChild(1).transform.localPosition;
					float sourceTargetDistance = Vector3.Distance(mTarget.transform.position, mSource.transform.position);
					if(Mathf.Abs(firstPulsePosition.z) >= sourceTargetDistance)
						return null;
					// New stacked pulses start at the lead pulse's position, so the pulses pile up
					// along the beam.
					offset = firstPulsePosition.z;
				}
			}
			Vector3 source;
			if(mStackParts && transform.childCount > 1)
				source = transform.GetChild(1).transform.position;
			else
            	source = transform.position;

			GameObject go = Instantiate(mEffect, source, transform.rotation) as GameObject;
			go.SetActive(true);
			// Parented with local values kept, then rotation and scale are reset so the pulse
			// moves along this object's local z.
			go.transform.SetParent(transform, false);
			go.transform.localRotation = Quaternion.identity;
			go.transform.localScale = Vector3.one;

			Vector2 rand = new  Vector2();
			if(mType == 1)
			{
				// Integer Random.Range excludes the upper bound, so each axis gets -1 or 0; this
				// offset is used only when the pulse starts from the end.
				rand = new Vector2(Random.Range(-1,1), Random.Range(-1,1));
			}
			else if(mType == 2)
			{
				GameObject laser = Instantiate(NRes.Get.prefabsEffects.Get("Effects/SkillBullets/Borguzands/skill_med_1"), transform.position, transform.rotation) as GameObject;
				laser.transform.parent = go.gameObject.transform;
				laser.transform.Rotate(new Vector3(1, 0, 0), 180, Space.Self);
			}else if(mType == 3)
			{
				GameObject laser = Instantiate(NRes.Get.prefabsEffects.Get("Effects/SkillBullets/Borguzands/skill_med_2"), transform.position, transform.rotation) as GameObject;
				laser.transform.parent = go.gameObject.transform;
			}
			if(!mFromEnd)
				go.transform.localPosition = new Vector3(0, 0, offset);
			else
            {
				var targetDistance = Vector3.Distance(mTarget.transform.position, transform.position);
				// Start-from-end pulses begin at the target's distance and fly back toward the
				// source.
				go.transform.localPosition = new Vector3(rand.x, rand.y, targetDistance);
            }

			BulletHeal2_1 heal = go.GetComponent<BulletHeal2_1>();
            heal.SetSpeed(mSpeed);
			heal.SetType(mType);
            if (mIsDamage)
            {
                // Only damage beams pass themselves as root, which makes the pulse call HitShield
                // and StartHitEffect when it ends.
                heal.Init(mTarget, mSource, this);
            }
            else
            {
                heal.Init(mTarget, mSource, null);
            }

			if(mFromEnd)
                heal.SetStartFromEnd();
			if(mIsMiss)
		        heal.isMiss();
			// In a looping beam each pulse lingers for the end time after it arrives; in a stacked
			// beam it lingers for 3 seconds.
			if(mLoop)
				heal.SetTimedEnd(mEndTimer);
			else if(mStackParts)
				heal.SetTimedEnd(3f);

			return heal;
		}
		
		public void Update()
		{
			if (mTarget == null || mSource == null)
			{
				End();
				return;
			}
			transform.LookAt(mTarget.transform.position + mTargetOffset);
            // Damage beams and non-looping beams expire once mEndTimer runs out; a looping heal
            // beam runs until one of its ends is lost.
            if(mIsDamage || !mLoop)
            {
                if (mEndTimer > 0)
                {
                    mEndTimer -= Time.deltaTime;
                }
                else
                {
					End();
					return;
                }
            }
            // The start delay runs first, then mTimer counts each interval; mTimer starts at 0, so
            // the first pulse spawns as soon as the delay ends. With a 0.5 delay and a 0.2
            // interval, pulses spawn at about 0.5, 0.7 and 0.9 seconds.
            if(mStartTimer > 0)
            {
                mStartTimer -= Time.deltaTime;
            }
			else if(mTimer > 0)
			{
					mTimer -= Time.deltaTime;
			}
			else
			{
				mTimer = mFullTimer;
				BulletHeal2_1 heal = StartPart();
			}
		}
	}
}
