/*
 * Moves one pulse of a BulletHeal2 beam along its local z at mSpeed per second until its distance
 * from the beam origin reaches the source–target gap. On a miss it instead flies for a random half
 * to one second. When it ends with a root set and no miss, it triggers the root's shield hit and
 * hit effect, then destroys itself, after the SetTimedEnd delay if one was set. Init must be
 * called first, because Update does nothing until then.
 */
using UnityEngine;
using Nebula;
using Nebula.Client;

namespace Nebula.Effects
{
	public class BulletHeal2_1 : MonoBehaviour 
	{
		protected GameObject mTarget;
		protected GameObject mSource;
		protected float mSpeed = 50;
		protected bool mStarted = false;
		private BulletHeal2 mRoot;
		protected float mTimer;
		private bool mIsMiss = false;
		private bool mFromEnd = false;
		protected float mTimedEnd = 0;
		protected int mType = 0;

		public void SetSpeed(float speed)
		{
			mSpeed = speed;
		}
		public void SetType(int n)
        {
			mType = n;
		}

		public void SetTimedEnd(float time)
		{
			mTimedEnd = time;
		}
		public void SetStartFromEnd()
		{
			mFromEnd = true;
		}
		public void Init(GameObject trg, GameObject src, BulletHeal2 root)
		{
			mTarget = trg;
			mSource = src;
			mStarted = true;
			mRoot = root;
		}

		public void isMiss()
		{
			mIsMiss = true;
			// Lifetime of a missed pulse, between 0.5 and 1 second.
			mTimer = Random.Range(0.5f, 1f);
		}

		private void End() 
		{	
			mStarted = false;
			if(mRoot && !mIsMiss)
			{
				mRoot.HitShield();
				mRoot.StartHitEffect();
			}

			// A timed end keeps the spent pulse visible for that many seconds; mStarted is already
			// false, so it no longer moves.
			if(mTimedEnd > 0)
				Destroy(gameObject, mTimedEnd);
			else
				Destroy(gameObject);
		}

		public void Update()
		{	
			if(!mStarted)
				return;
			if(mTarget != null && mSource != null)
			{
				if(mIsMiss)
				{
					if(mTimer > 0)
					{
						mTimer -= Time.deltaTime;
                        transform.Translate(new Vector3(0, 0, mSpeed) * Time.deltaTime, Space.Self);
					}
                    else
                    {
						End();
                    }
					return;
				}
				float dis = Vector3.Distance(mTarget.transform.position, mSource.transform.position);
				if(mTarget && mTarget.gameObject != null)
				{	
					if(mFromEnd == false)
						transform.Translate(new Vector3(0, 0, mSpeed) * Time.deltaTime, Space.Self);
					else 
						transform.Translate(new Vector3(0, 0, -mSpeed) * Time.deltaTime, Space.Self);
					// Compares the pulse's offset from the beam origin with the current gap, so a
					// moving target changes when the pulse ends.
					if(Mathf.Abs(transform.localPosition.z) >= dis)
					{
						End();
					}
				}
				else
				{
					End();
				}
			}
            else
            {
				End();
            }
		}
	}

}
