using UnityEngine;

namespace Nebula
{
    /// <summary>
    /// The camera behaviour of one steering kind: it turns the camera to a direction at once or
    /// smoothly over the next frames.
    /// </summary>
    public class NormalCameraStrategy
    {
        private readonly CameraStrategyType mType;
        private Quaternion? mTargetRotation;

        public NormalCameraStrategy(CameraStrategyType type)
        {
            mType = type;
        }

        public CameraStrategyType GetCameraStrategyType()
        {
            return mType;
        }

        /// <summary>Turns the camera to look along the direction; smooth turns finish in Update.</summary>
        public void RotateToTarget(Vector3 direction, bool smooth = true)
        {
            if (direction == Vector3.zero)
            {
                return;
            }
            mTargetRotation = Quaternion.LookRotation(direction);
            if (!smooth && MouseOrbitRotateZoom.Get)
            {
                MouseOrbitRotateZoom.Get.transform.rotation = mTargetRotation.Value;
                mTargetRotation = null;
            }
        }

        public void Update(Transform camera)
        {
            if (mTargetRotation.HasValue)
            {
                camera.rotation = Quaternion.Slerp(camera.rotation, mTargetRotation.Value, 5f * Time.deltaTime);
                if (Quaternion.Angle(camera.rotation, mTargetRotation.Value) < 0.5f)
                {
                    camera.rotation = mTargetRotation.Value;
                    mTargetRotation = null;
                }
            }
        }
    }
}
