/*
 * Moves this object on a horizontal circle around parent, using the distance measured at Start as
 * the radius and advancing the angle by speed radians per second; its height follows parent's.
 */
using UnityEngine;

namespace Nebula.Effects
{
    public class OrbitThis : MonoBehaviour
    {

        [SerializeField]
        private float speed;

        [SerializeField]
        private Transform parent;

        private float mAngle;
        private float mRadius;


        private void Start()
        {
            mRadius = Vector3.Distance(this.transform.position,parent.position);
        }

        private void Update()
        {
           mAngle += speed * Time.deltaTime;

            var x = mRadius * Mathf.Cos(mAngle);
            var y = mRadius * Mathf.Sin(mAngle);

            this.transform.position = parent.position + new Vector3(x, 0, y);


        }

    }


}
