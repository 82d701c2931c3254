using System;
using UnityEngine;

namespace Nebula.Effects
{
    /// <summary>
    /// The flying phase of a human projectile: it can fly a curve (axis) at its own speed, turns to
    /// the target after a delay, and can run an action and an explosion when it ends.
    /// </summary>
    public class BulletFirstPhaseHuman1 : BulletFirstPhase
    {
        private float mSpeed = 1f;
        private Vector3 mAxis = Vector3.zero;
        private float mDelayToLook;
        private bool mLook = true;
        private Action mOnEndPhase;

        public void SetSpeed(float speed)
        {
            mSpeed = speed;
        }

        /// <summary>The curve of the flight: the bullet drifts along the axis before it turns.</summary>
        public void SetAxis(Vector3 axis)
        {
            mAxis = axis;
        }

        /// <summary>After the delay the bullet turns to the target (when look is true).</summary>
        public void SetDelayToLook(float delay, bool look = true)
        {
            mDelayToLook = delay;
            mLook = look;
        }

        public void SetOnEndPhaseEvent(Action onEnd)
        {
            mOnEndPhase = onEnd;
        }

        /// <summary>Spawns the explosion prefab at the bullet; it is removed after 3 seconds.</summary>
        public void ExplosionPhase(string path)
        {
            GameObject prefab = NRes.Get != null ? NRes.Get.prefabsEffects.Get(path) : null;
            if (prefab != null)
            {
                var explosion = (GameObject)Instantiate(prefab, transform.position, transform.rotation);
                explosion.AddComponent<TimedObjectDestructorManual>().DestroyWithDelay(3f);
            }
        }

        protected override void Update()
        {
            if (mStarted && !mEnded && mTimer >= mDelay)
            {
                float flight = mTimer - mDelay;
                if (flight < mDelayToLook || !mLook)
                {
                    transform.position += (transform.forward + mAxis) * mSpeed * Time.deltaTime;
                }
                else if (mTarget != null)
                {
                    transform.LookAt(mTarget.transform);
                }
            }
            base.Update();
        }

        protected override void EndPhase()
        {
            base.EndPhase();
            if (mOnEndPhase != null)
            {
                mOnEndPhase();
            }
        }
    }
}
