/*
 * Stretches every child lightning beam between a source and a target transform each frame, then
 * destroys its object when the duration passed to Setup runs out; a negative duration keeps it
 * alive until destroyed elsewhere.
 */
using UnityEngine;

namespace Nebula.Effects
{
	public class AsteroidExtractBeam : MonoBehaviour {
		
		Transform mSource;
		Transform mTarget;
		float mDuration;
		bool mIsEndless;
		
		// Use this for initialization
		void Start () {
		
		}
		public void Setup(Transform source,Transform target,float intime)
		{
			mSource = source;
			mTarget = target;
			mDuration = intime;
			if(mDuration<0)
			{
				mIsEndless = true;
			}
			else
			{
				mIsEndless = false;
			}
			beams = this.GetComponentsInChildren<F3DLightning>();
		}
		
		F3DLightning[] beams;
		/// <summary>
		/// Unity's bool check on a Transform is false for destroyed objects, so beams stop tracking
		/// once either endpoint is gone.
		/// </summary>
		bool beamExists { get {return this.beams!=null && beams.Length>0 && mSource && mTarget; } }
			
		// Update is called once per frame
		void Update () {
			if(beamExists)
			{
				foreach(var beam in beams)
				{
					beam.SetEdgePoints(mSource.position,mTarget.position);
				}
			}
			if(!mIsEndless) // not endless, destroy timely
			{
				mDuration -= Time.deltaTime;
				if(mDuration<=0)
				{
					GameObject.Destroy(gameObject);
				}
			}
		}
	}
}
