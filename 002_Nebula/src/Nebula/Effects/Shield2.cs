/*
 * Scrolls the "_Offset" float of this renderer's own material instance, advancing it by _speed per
 * second and wrapping it within 0 to 1.
 */
using UnityEngine;


namespace Nebula.Effects
{
    public class Shield2 : MonoBehaviour
    {
        public float _speed;
        private Material _material;

        private float _timer;

        private void Start()
        {
            _material = GetComponent<Renderer>().material;
            _timer = 0;

        }

        private void Update()
        {
            _timer += Time.deltaTime * _speed;

            _material.SetFloat("_Offset", Mathf.Repeat(_timer, 1));
        }
    }

}
