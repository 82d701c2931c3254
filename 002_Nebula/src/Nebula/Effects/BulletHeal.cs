/*
 * Draws a beam between a source and a target as a row of particle segments parented to this
 * object, each a copy of the child named "effect". Init must run first, since it stores both ends,
 * the lifetime and the segment spacing mVel, and hides the template. FixedUpdate keeps the number
 * of segments matched to the current distance by adding segments at the far end or removing the
 * last ones. Update turns the object to face the target and counts down the lifetime unless
 * SetLoop was called. Losing either end, or the timer running out, destroys the segments and the
 * object.
 */
using UnityEngine;
using Nebula;
using System.Collections;
using Nebula.Client;

namespace Nebula.Effects
{
	public class BulletHeal : MonoBehaviour 
	{
		protected GameObject mTarget;
		protected GameObject mSource;
		protected GameObject mEffect;
		protected float mTimer;
		protected float mFullTimer;
		/// <summary>
		/// Length the current segments cover; it is set to the measured distance only after a
		/// change larger than one spacing.
		/// </summary>
		protected float mLen = 0.0f;
		protected float mVel;
		protected bool mLoop = false;
        /// <summary>
        /// Segments in order of creation; each one's index times mVel gives its local z offset
        /// along the beam.
        /// </summary>
        ArrayList effectContainer = new ArrayList();

		/* Shortcut methods */
        public void SetLoop()
        {
			mLoop = true;
		}

		public void Init(GameObject trg,GameObject src,float time,float vel = 1)
		{
			mTarget = trg;
			mSource = src;
			mTimer = time;
			mFullTimer = time;
			mLen = 0.0f;
			mVel = vel;
			mEffect = SpaceExtensions.GetChildrenWithName(gameObject, "effect");
			// The template's particle lifetime is set to the whole beam duration, so copies made
			// later can be fast-forwarded to match the older ones.
			mEffect.GetComponent<ParticleSystem>().startLifetime = time;
			// Hidden so the template itself never shows; only the activated copies do.
			mEffect.SetActive(false);
		}
		
		private void End() 
		{
			for(int i=0;i<effectContainer.Count;i++)
            {
                GameObject instance = effectContainer[i] as GameObject;
                effectContainer.Remove(instance);
				Destroy(instance);
            }
			Destroy(gameObject);
		}
		
		public void FixedUpdate()
		{
            if (mTarget != null && mSource != null)
            {
                float dis = Vector3.Distance(mTarget.transform.position, mSource.transform.position);
                // Segments change only when the gap moves by more than one spacing, so smaller
                // drifts build up in mLen. Distance 10, mLen 0 and mVel 1 give segmentCount 10: segments
                // are added at z 0 to 9.
                if (dis > mLen)
                {
                    float distanceChange = dis - mLen;
                    float segmentCount = distanceChange / mVel;
                    if (segmentCount > 1)
                    {
                        // With a fractional count the loop runs the rounded-up number of times: a
                        // change of 2.5 with mVel 1 adds three segments.
                        for (int i = 0; i < segmentCount; i++)
                        {
							GameObject go = Instantiate(mEffect, gameObject.transform.position, gameObject.transform.rotation) as GameObject;
							go.SetActive(true);

                            go.transform.SetParent(gameObject.transform);
                            // Offsets continue from the existing count, so a beam of 10 segments
                            // extended by 3 places the new ones at z 10, 11 and 12 times mVel.
                            go.transform.localPosition = new Vector3(0, 0, effectContainer.Count * mVel);
                            // Starts the new copy's particles at the beam's elapsed time so it
                            // looks the same as the segments already there.
                            go.GetComponent<ParticleSystem>().time = mFullTimer - mTimer;
                            effectContainer.Add(go);
                        }
                        mLen = dis;
                    }

                }
                else if (dis < mLen)
                {
                    float distanceChange = mLen - dis;
                    float segmentCount = distanceChange / mVel;
                    if (segmentCount > 1)
                    {
                        for (int i = 0; i < segmentCount; i++)
                        {
                            // Removes from the end of the list, the segments farthest along z; the
                            // break stops the loop once none are left.
                            int j = effectContainer.Count - 1;
                            if (j < 0)
                            {
                                break;
                            }
                            GameObject instance = effectContainer[j] as GameObject;                           
                            Destroy(instance);
							effectContainer.Remove(instance);
                        }
                        mLen = dis;
                    }
                }
            }
            else
            {
				End();
            }
		}
		
		public void Update()
		{
            if (mTarget != null && mSource != null)
            {
                // Pointing local z at the target lines the z-offset segments up along the gap.
                transform.LookAt(mTarget.transform);
            }
            else
            {
				End();
            }


			if(!mLoop)
            {
                if (mTimer > 0)
                {
                    mTimer -= Time.deltaTime;
                }
                else
                {
					End();
                }
            }	
		}
	}
}
