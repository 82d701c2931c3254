/*
 * Billboard behaviour: each frame it turns this object toward the camera named MapCamera, if that
 * camera was found on enable.
 */
using UnityEngine;

public class SpriteToCamera : MonoBehaviour
{

    Camera _camera;

    void OnEnable()
    {
        GameObject obj = GameObject.Find("MapCamera");
        if(obj)
        {
            this._camera = obj.GetComponent<Camera>();
        }
    }

    void Update()
    {
        if (_camera != null)
        {
            this.transform.LookAt(_camera.transform);
        }
    }
}
