/*
 * Draws a line from this object 30 units along its forward direction, refreshed every frame
 * through a LineRenderer on the same object.
 */
using UnityEngine;

namespace Nebula.Unity
{
    public class PlayerRotator : MonoBehaviour
    {
        private LineRenderer mLineRenderer;
        private void Start()
        {
            // Update expects a LineRenderer here with at least two positions.
            this.mLineRenderer = this.GetComponent<LineRenderer>(); 
        }

        // Update is called once per frame
        private void Update()
        {
            Vector3 startPos = this.transform.position;
            Vector3 endPos = this.transform.position + transform.forward * 30f;
            this.mLineRenderer.SetPosition(0, startPos);
            this.mLineRenderer.SetPosition(1, endPos); 
        }
    }
}
