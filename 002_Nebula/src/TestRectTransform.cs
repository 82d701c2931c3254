using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each frame, logs whether the mouse lies inside a rectangle built from this RectTransform's
/// anchored position and size delta.
/// </summary>
public class TestRectTransform : MonoBehaviour {

    RectTransform rt;

	// Use this for initialization
	void Start () {
        rt = GetComponent<RectTransform>();
	}

    public Canvas canvas;

    public CanvasScaler scaler;
    public Transform parent;
	// Update is called once per frame
	void Update () {

        // Dividing by the canvas scale factor turns screen pixels into canvas units. With a scale
        // factor of 2, a mouse at (400, 300) becomes (200, 150).
        Vector2 mouse = Input.mousePosition / canvas.scaleFactor;

        var pos = this.rt.anchoredPosition;

        var size = this.rt.sizeDelta;

        // The anchored position is used as the rectangle's minimum corner, with the size delta as
        // its width and height.
        var r = new Rect(pos, size);


        if (r.Contains(mouse))
        {
            Debug.Log("CONTAINS: " + mouse);
        }
        else
        {
            Debug.Log("not contains " + mouse);
        }
        Debug.Log("RECT: " + r);
      
	}
}
