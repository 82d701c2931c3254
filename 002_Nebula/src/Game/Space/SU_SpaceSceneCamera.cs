using UnityEngine;

namespace Game.Space
{
    /// <summary>
    /// The camera of the space scene's backdrop; it follows the camera the game scene sets.
    /// </summary>
    public class SU_SpaceSceneCamera : Singleton<SU_SpaceSceneCamera>
    {
        public Camera parentCamera { get; private set; }

        public void SetCamera(Camera camera)
        {
            parentCamera = camera;
        }

        void LateUpdate()
        {
            if (parentCamera)
            {
                transform.rotation = parentCamera.transform.rotation;
            }
        }
    }
}
