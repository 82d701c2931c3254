/*
 * Extends the base context menu list with an optional pie mode. With isPie set, the first Setup or
 * OnEnable refreshes the items, caches the main camera, its own rect and the main canvas, blocks
 * the reset-target button for half a second and places the menu over the current item; Update then
 * moves it there every frame. In pie mode closing destroys the PieMenu panel on MainCanvas, and an
 * empty item list keeps the menu open. Without isPie, Update does nothing and closing uses the
 * base behaviour.
 */
using UnityEngine ;
using UnityEngine.UI ;
using System.Collections ;
using Common ;
using Nebula.Mmo.Items ;
using Nebula.Mmo.Items.Components ;
using Nebula.Mmo.Games ;
using Nebula.UI.Base ;

namespace Nebula.UI
{
	public class ContextMenuItems : ContextMenuItemsBase
	{
		public bool isPie = false;
		/// <summary>
		/// Set once and never cleared, so initialization runs only once for the instance even
		/// though Setup and OnEnable both call it.
		/// </summary>
		private bool mPieInitialized = false ;
		public Button resetTargetButton ;

		public override void Setup( object objData )
		{
			InitializePie() ;
			base.Setup(objData);
		}

		public override void OnEnable ()
		{
			base.OnEnable ();
			InitializePie();
		}

		void InitializePie()
		{
			if (isPie && !mPieInitialized) {
				mPieInitialized = true;
				UpdateItems ();
				mCamera = Camera.main;
				mRectTransform = GetComponent<RectTransform> ();
				mCanvas = MainCanvas.Get.GetComponent<Canvas> ();
				resetTargetButton.interactable = false;
				StartCoroutine (CorSetResetButtonInteractable ());

				if (mCurrentItem != null && mCurrentItem.View) {
					UpdatePiePosition ();
				}
			}
		}

		void UpdatePiePosition()
		{
			if( mCurrentItem != null && mCurrentItem.View != null ) {
				// An angle under 90 degrees means the item is in front of the camera. Points
				// behind the camera are moved far off screen rather than projected. Dividing by
				// the scale factor turns pixels into canvas units: screen point (800, 600) at
				// scale 2 becomes (400, 300).
				float angle = Vector3.Angle( mCamera.transform.forward, mCurrentItem.View.transform.position - mCamera.transform.position );
				if( angle < 90 ) {
					mRectTransform.anchoredPosition = mCamera.WorldToScreenPoint(mCurrentItem.View.transform.position) * ( 1 / mCanvas.scaleFactor ) ;
				}
				else {
					mRectTransform.anchoredPosition = new Vector2( -10000, -10000 );
				}
			}
		}

		IEnumerator CorSetResetButtonInteractable()
		{
			// Half a second after initialization the reset-target button becomes usable again.
			yield return new WaitForSeconds (0.5f);
			resetTargetButton.interactable = true;
		}

		public override void UpdateItems()
		{
			base.UpdateItems() ;
			
			if ( mCurrentItem == null )
			{
				// With no current item the list menu closes itself, but a pie menu stays open.
				if ( !isPie ) 
				{
					CloseItems ();
				}
				return ;
			}
		}

		public override void Update() {
			if (!isPie) {
				return ;
			}
			// base.Update runs only for an initialized pie menu; a list menu never runs it.
			if (!mPieInitialized) {
				return ;
			}
			base.Update ();
			UpdatePiePosition ();
		}

		protected override void DestroySelf ()
		{
			if (isPie) {
				MainCanvas.Get.Destroy (CanvasPanelType.PieMenu);
				return ;
			}
			base.DestroySelf ();
		}

		protected override void CloseItems ()
		{
			if (isPie) {
				this.DestroySelf ();
				return;
			}
			base.CloseItems ();
		}

		protected override void OnPanelVisibilityChanged (CanvasPanelType panelType, bool visible)
		{
			// When a panel becomes visible, a pie menu moves onto the additional canvas as its
			// first child, so it is drawn before its siblings.
			if (isPie && visible && MainCanvas.Get.mAdditionalCanvasView != null) {
				this.transform.SetParent (MainCanvas.Get.mAdditionalCanvasView.transform);
				transform.SetAsFirstSibling ();
			}
		}
	}
}
