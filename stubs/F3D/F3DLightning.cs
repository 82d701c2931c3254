// Stand-in for the F3D effect pack's lightning beam: it keeps the two ends it is given; nothing is drawn.
using UnityEngine;

public class F3DLightning : MonoBehaviour
{
    public Vector3 start;
    public Vector3 end;

    public void SetEdgePoints(Vector3 startPoint, Vector3 endPoint)
    {
        start = startPoint;
        end = endPoint;
    }
}
