/*
 * Drives a door's Animator through bool parameters: the side at start, open and close requests,
 * and the opened state.
 */
using UnityEngine;

namespace Nebula.Unity.Angar
{
	public class CriptAngarDoor : MonoBehaviour
	{
		Animator mAnimator;
		
		public bool isLeft = true;
		
		void Start ()
		{
			// Open, Close and opened all use mAnimator, so Start must run first.
			mAnimator = GetComponent<Animator>();
			mAnimator.SetBool("IsLeft", isLeft);
		}
		
		public void Open()
		{
			mAnimator.SetBool("NeedOpen", true);
		}
		
		public void Close()
		{
			mAnimator.SetBool("NeedClose", true);
		}
		
		public bool opened
		{
			get{return mAnimator.GetBool("is_opened");}
		}
	}
}
