/*
 * Moves a map "mover" and has this camera follow it at a zoomable distance while the global map is
 * active, and turns taps on star systems into selections. Update moves the mover first, either
 * gliding toward a target set by SetTarget or panning from input, which stops the glide.
 * LateUpdate then places the camera behind the mover and checks for a tap, so the ray uses this
 * frame's camera pose. A tap goes from CheckTap to a raycast in GetViewAtTap, then back to
 * SetTarget. The tap checkers share the tapStarted, tapTimer, tapID and tapStartPos fields.
 */
using UnityEngine;
using Game.Space;
using Nebula;
using Nebula.UI;
using Nebula.Unity;

public class GlobalMapCamera : MonoBehaviour {
	
	private const float DIST_DELTA = 0.1f;
	
	/// <summary>
	/// Largest distance in screen pixels between touch start and end for a touch to count as a tap;
	/// a 90-pixel drag is rejected.
	/// </summary>
	private const float TAP_DISTANCE_DELTA = 80.0f;
	
	public Transform mover;
	/// <summary>
	/// Distance from the mover back along the camera's forward axis, clamped to
	/// minDistance..maxDistance every LateUpdate.
	/// </summary>
	public float distanceFromMoever = 5.0f;
	public float xRotation = 0.0f;
	public float yRotation = 0.0f;
	
	private float moverSpeed = 0.5f;
	
	public float followTime = 1.0f;
	
	/// <summary>
	/// Multiplied by Time.deltaTime before use, so at 60 fps the SmoothDamp time is about 30 *
	/// 0.0167 = 0.5 s.
	/// </summary>
	public float moverSmoothTime = 30.0f;
	/// <summary>
	/// Bounds for the mover's x and y during manual panning only; gliding toward a SetTarget
	/// position is not clamped.
	/// </summary>
	public Vector2 moverMinCorber = new Vector2(-25, -25);
	public Vector2 moverMaxCorner = new Vector2(25, 25);
	
	
	public float distanceSmoothTime = 1.0f;	
	public float minDistance = 3.0f;
	public float maxDistance = 10.0f;
	public float zoomSpeed = 1.0f;
	
	
	private float distanceVelocity = 0.0f;
	private Vector3 currentVelocity = Vector3.zero;
	
	/// <summary>
	/// Finger that began the current tap; only this finger's Ended phase can complete it.
	/// </summary>
	private int tapID = -1;
	
	private bool tapStarted = false;
	private float tapTimer = 0.0f;
	
	private Vector2 tapStartPos;
	
	
	/// <summary>
	/// True while the mover glides toward mMoverTarget; any pan input clears it.
	/// </summary>
	private bool mMoverSmoothed = false;
	private Vector3 mMoverTarget;
	
	
	private Vector3 mMoverVelocity = Vector3.zero;
	
	public void SetTarget(StarSystem starSystem)
	{
		// Keeps the mover's own z, so only the position on the map plane changes.
		mMoverTarget = new Vector3(starSystem.position.x, starSystem.position.y, mover.transform.position.z);
		mMoverSmoothed = true;
		
		// The MapView panel is told about the new system only if that panel currently exists.
		if (MainCanvas.Get.Exists(CanvasPanelType.MapView))
		{
			MainCanvas.Get.GetView(CanvasPanelType.MapView).GetComponentInChildren<MapView>().SetSystem(starSystem._id);
		}
	}
	
	
	void Update()
	{
		if (MapController.isGlobalMap)
		{
			if (mMoverSmoothed)
			{
				mover.transform.position = Vector3.SmoothDamp(mover.transform.position, mMoverTarget, ref mMoverVelocity, moverSmoothTime * Time.deltaTime);
			}
			
			if (MyInput.hasRotateInput)
			{
				if (mMoverSmoothed)
				{
					mMoverSmoothed = false;
				}
				
				// Input is divided by the canvas scale factor and negated, so the mover moves
				// opposite to the axis values.
				mover.Translate(Vector3.right * -MyInput.horizontalAxis * moverSpeed / MainCanvas.Get.Canvas().scaleFactor, Space.Self);
				mover.Translate(mover.up * -MyInput.verticalAxis * moverSpeed / MainCanvas.Get.Canvas().scaleFactor, Space.World);
				
				mover.transform.position = new Vector3(Mathf.Clamp(mover.transform.position.x, moverMinCorber.x, moverMaxCorner.x), Mathf.Clamp(mover.transform.position.y, moverMinCorber.y, moverMaxCorner.y), mover.transform.position.z);
			}
		}
	}
	
	void LateUpdate()
	{
		if (MapController.isGlobalMap)
		{
			transform.rotation = Quaternion.Euler(xRotation, yRotation, 0.0f);
			
			// The zoom step is proportional to the current distance: distance 8, zoomAxis 0.1,
			// zoomSpeed 1 and scale 1 give distFix 0.8 and newDist 7.2.
			float distFix = MyInput.zoomAxis * zoomSpeed * Mathf.Abs(distanceFromMoever) / MainCanvas.Get.Canvas().scaleFactor;
			float newDist = distanceFromMoever - distFix;
			
			// Smooth time scales with the requested change, 0.8 in the example above, so small
			// steps settle faster.
			distanceFromMoever = Mathf.SmoothDamp(distanceFromMoever, newDist, ref distanceVelocity, distanceSmoothTime * Mathf.Abs(distanceFromMoever - newDist));
			distanceFromMoever = Mathf.Clamp(distanceFromMoever, minDistance, maxDistance);
			
			Vector3 newPos = mover.position - transform.forward * distanceFromMoever;
			transform.position = Vector3.SmoothDamp(transform.position, newPos, ref currentVelocity, followTime * Time.deltaTime);
			
			Vector2 tapPos;
			if (CheckTap(out tapPos))
			{
				StarSystemView view = GetViewAtTap(tapPos);
				if (view != null)
				{
					Debug.Log(string.Format("yu tapped on = {0}", view.world).Color("green"));
					
					// The mover is recentred before the system is selected and the view is told it
					// was tapped.
					SetTarget(MapController.GetStarSystem(view.world));
					
					MapController.SelectSystem(view.world);
					
					view.TapOnMe();
				}
			}
		}
	}
	
	private StarSystemView GetViewAtTap(Vector2 pos)
	{
		// RaycastAll does not order its hits, so the first hit whose children hold a
		// StarSystemView is the one returned.
		RaycastHit[] raycasts = Physics.RaycastAll(GetComponent<Camera>().ScreenPointToRay(pos));
		
		for (int i = 0; i < raycasts.Length; i++)
		{
			StarSystemView view = raycasts[i].transform.GetComponentInChildren<StarSystemView>();
			
			if (view)
				return view;
		}
		
		return null;
	}
	
	private bool CheckTap(out Vector2 pos)
	{
		return CheckTapOnMobile(out pos);
	}
	
	/// <summary>
	/// Press and release of the left mouse button within 0.5 s counts as a tap, and pos is the
	/// current mouse position.
	/// </summary>
	private bool CheckTapOnPC(out Vector2 pos)
	{
		pos = Input.mousePosition;
		
		
		if (tapStarted)
		{
			tapTimer += Time.deltaTime;
			
			if (tapTimer > 0.5f)
			{
				tapStarted = false;
			}
		}
		
		if (Input.GetMouseButtonDown(0) && !tapStarted)
		{
			tapTimer = 0.0f;
			tapStarted = true;
		}
		
		if (Input.GetMouseButtonUp(0) && tapStarted)
		{
			tapStarted = false;
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// A tap is a touch that begins and then ends with the same finger within 1 second and within
	/// TAP_DISTANCE_DELTA pixels.
	/// </summary>
	private bool CheckTapOnMobile(out Vector2 pos)
	{
		pos = Vector2.zero;
		
		if (tapStarted)
		{
			tapTimer += Time.deltaTime;
			
			if (tapTimer > 1)
			{
				tapStarted = false;
			}
		}
		
		if (Input.touchCount > 0) 
		{
			foreach(Touch touch in Input.touches) 
			{
				if (!tapStarted && touch.phase == TouchPhase.Began) 
				{
					tapStarted = true;
					tapTimer = 0.0f;
					tapID = touch.fingerId;
					tapStartPos = touch.position;
					// Stops scanning once a tap begins, so other touches in this frame are
					// ignored.
					break;

				}
				else if (tapStarted && touch.phase == TouchPhase.Ended && touch.fingerId == tapID) {
					// The tap is cleared even when the finger moved too far, so that release
					// returns false.
					tapStarted = false;
					
					pos = touch.position;
					
					float startEndDist = Vector2.Distance(touch.position, tapStartPos);
					
					if (startEndDist <= TAP_DISTANCE_DELTA)
					{
						return true;
					}

				}
			}
		}

		return false;
	}
}
