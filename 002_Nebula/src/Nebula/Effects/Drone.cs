/*
 * Moves a drone from one transform to another over time, bending its path sideways along an axis.
 * On arrival it reports its damage or heal on the target and destroys itself. Setup must be called
 * first, because Update does nothing until both ends are set. Each frame Update raises mProgress,
 * places the drone on the curve and calls Arrive once progress reaches 1.
 */
using Nebula.Client;
using UnityEngine;

namespace Nebula.Effects
{
    /// <summary>
    /// A drone flying from its source to a target along a curve (axis); on arrival it shows its
    /// damage (or heal) over the target unless hidden, and is removed.
    /// </summary>
    public class Drone : MonoBehaviour
    {
        private FireShotEventInfo mFire;
        private Transform mFrom;
        private Transform mTo;
        private float mSpeed = 1f;
        private Vector3 mAxis;
        private int mType;
        private bool mHeal;
        private float mProgress;
        private float mDamage;
        private bool mIsCritical;
        private bool mMiss;
        private bool mShowDamage = true;

        public void Setup(FireShotEventInfo fire, Transform from, Transform to, float speed, Vector3 axis, int type, bool heal = false)
        {
            mFire = fire;
            mFrom = from;
            mTo = to;
            // A speed of zero or below becomes 1, so progress always grows and the drone always
            // arrives.
            mSpeed = speed > 0f ? speed : 1f;
            mAxis = axis;
            mType = type;
            mHeal = heal;
            mProgress = 0f;
            if (fire != null)
            {
                // A shot that was not hit counts as a miss. With no shot, the damage comes only
                // from SetDamage.
                SetDamage(fire.damage, fire.isCritical, !fire.isHitted);
            }
        }

        public void SetDamage(float damage, bool isCritical, bool miss)
        {
            mDamage = damage;
            mIsCritical = isCritical;
            mMiss = miss;
        }

        public void HideDmgMessage()
        {
            mShowDamage = false;
        }

        void Update()
        {
            if (mFrom == null || mTo == null)
            {
                return;
            }
            // At speed 1 the flight takes 5 seconds; at 60 frames per second each frame adds about
            // 0.0033. The clamp leaves progress at exactly 1 on the last frame.
            mProgress = Mathf.Clamp01(mProgress + Time.deltaTime * mSpeed / 5f);
            Vector3 straight = Vector3.Lerp(mFrom.position, mTo.position, mProgress);
            // The sine is 0 at both ends and 1 halfway. So the drone leaves from the source, lands
            // exactly on the target, and is one full axis away from the straight line at progress
            // 0.5.
            transform.position = straight + mAxis * Mathf.Sin(mProgress * Mathf.PI);
            if (mProgress >= 1f)
            {
                Arrive();
            }
        }

        private void Arrive()
        {
            var target = mTo.GetComponent<BaseSpaceObject>();
            if (mShowDamage && target != null)
            {
                MyTools.AddDamageMassage(target, mDamage, !mMiss, mHeal, mIsCritical);
            }
            // Destroy takes effect later in the frame. Clearing mTo makes Update return early
            // until then, so Arrive runs only once.
            mTo = null;
            Destroy(gameObject);
        }
    }
}
