/*
 * Static helpers that map world points onto a canvas coordinate system centred on the screen. Get
 * lazily creates a 3D GUI camera object and caches the main canvas, its RectTransform and the
 * scale factor source; FixedUpdate calls Get each physics step so the cached canvas size follows
 * resizes. GetScaleFactor and SetToScreenRect read the cached canvas, so Get must have succeeded
 * first.
 */
using UnityEngine;
using Game.Space;
using Nebula.UI;

public class MainCanvas3d : MonoBehaviour {

	static GameObject mThisObj		= null;
    static Vector2 mLastSize        = Vector2.zero;
    static Camera mCamera;
    static Canvas mCanvas;
    static RectTransform mCanvasRect;


    public static float GetScaleFactor() {
        return mCanvas.scaleFactor;
    }

    public static Vector2 GetSize() {
        return mLastSize;
    }

    /// <summary>
    /// Moves the origin from the bottom-left corner to the centre. For example, with a cached size
    /// of 800x600, (400,300) becomes (0,0); z is forced to 0.
    /// </summary>
    public static Vector3 RecalcToHalfScreenSize(Vector3 pos) {
        float height = mLastSize.y;
        float width = mLastSize.x;
        float halfWidth = width / 2.0f;
        float halfHeight = height / 2.0f;
        pos.x -= halfWidth;
        pos.y -= halfHeight;
        pos.z = 0;
        return pos;
    }

    public static Vector3 GetPointFromWorldToScreen(Vector3 pos) {
        
        if (mThisObj == null) {
            if (Get() == null) {
                return Vector3.zero;
            }
        }
        // Dividing by the canvas scale factor converts screen pixels into canvas units before
        // centring.
        float scale = 1.0f / mCanvas.scaleFactor;
        Vector3 screenPoint = Camera.main.WorldToScreenPoint(pos) * scale;
        screenPoint = RecalcToHalfScreenSize(screenPoint);
        return screenPoint;
    }

    public static bool[] SetToScreenRect(float width, float height, Vector3 orthoP) {
        float scale = 1.0f / mCanvas.scaleFactor;
        float screenH = Screen.height * scale;
        float screenW = Screen.width  * scale;

        float halfScreenWidth = screenW / 2.0f;
        float halfScreenHeight = screenH / 2.0f;

        // res[0] is true only when x lies inside the band from -half width + width up to, but not
        // including, half width - width. res[1] is the same test for y. For example, with a screen
        // width of 1920, scale factor 2 and width 50, the band is [-430, 430).
        bool[] res = new bool[2];
        //left border
        if(orthoP.x < -halfScreenWidth + width) {
            orthoP.x = -halfScreenWidth + width;
        } else 
//right border
        if(orthoP.x >= halfScreenWidth - width) {
            orthoP.x = halfScreenWidth - width;
        } else {
            res[0] = true;
        }

        if(orthoP.y < -halfScreenHeight + height) {
            orthoP.y = -halfScreenHeight + height;
        } else 
        if(orthoP.y >= halfScreenHeight - height) {
            orthoP.y = halfScreenHeight - height;
        } else {
            res[1] = true;
        }
        return res;
    }

    public static void RecalcSize() {
        // Repositions the object and updates the cached size only when the canvas rect size
        // actually changed.
        if (mLastSize.x != mCanvasRect.rect.width || mLastSize.y != mCanvasRect.rect.height) {
            mThisObj.transform.position = mCanvas.transform.position;
            mThisObj.transform.localPosition = mCanvas.transform.localPosition;
            mLastSize.x = mCanvasRect.rect.width;
            mLastSize.y = mCanvasRect.rect.height;
        }
    }

    void FixedUpdate() {
        Get();
    }

    static public GameObject Get() {
		if (mThisObj == null) {
			// Returns null until MainCanvas exists. After the prefab is created once, later calls
			// only refresh the size.
			if (MainCanvas.Get == null) {
				return null;
			}
            GameObject obj = Instantiate(NRes.Get.prefabs.Get("Prefabs/UI/3DGuiCamera"), Vector3.zero, Quaternion.identity) as GameObject;
			mThisObj = obj;
            mCamera = obj.GetComponent<Camera>();
            mCanvas = MainCanvas.Get.GetComponent<Canvas>();
            mCanvasRect = mCanvas.GetComponent<RectTransform>();
		}
        RecalcSize();
        return mThisObj;
	}

}
