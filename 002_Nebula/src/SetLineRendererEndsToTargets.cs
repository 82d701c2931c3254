/*
 * Draws a two-point line between the transforms passed to SetStartAndEnd and refreshes both ends
 * every frame. While a transform is missing, its end stays at the last known position, which is
 * the origin until a target has been seen.
 */
using UnityEngine;

public class SetLineRendererEndsToTargets : MonoBehaviour
{
    private LineRenderer lineRenderer;
    private Vector3 oldStart;
    private Vector3 oldEnd;

    private Transform start;
    private Transform end;
    
    // Use this for initialization
    void Start()
    {
        lineRenderer = GetComponent<LineRenderer>();
        lineRenderer.SetVertexCount(2);
        oldStart = Vector3.zero;
        oldEnd = Vector3.zero;
        lineRenderer.SetPosition(0, oldStart);
        lineRenderer.SetPosition(1, oldEnd);
    }

    // Update is called once per frame
    void Update()
    {
        // A destroyed Transform tests false here just like a null one, so this end freezes at
        // oldStart.
        if(start)
        {
            oldStart = start.position;
            lineRenderer.SetPosition(0, oldStart);
        }
        else
        {
            lineRenderer.SetPosition(0, oldStart);
        }
        if (end)
        {
            oldEnd = end.position;
            lineRenderer.SetPosition(1, oldEnd);
        }
        else
        {
            lineRenderer.SetPosition(1, oldEnd);
        }
    }

    public void SetStartAndEnd(Transform startTransform, Transform endTransform)
    {
        start = startTransform;
        end = endTransform;
    }
}
