using Game.Space;
using UnityEngine;

namespace Nebula
{
    /// <summary>
    /// The game camera: it runs the camera strategy of the kind the player chose.
    /// </summary>
    public class MouseOrbitRotateZoom : Singleton<MouseOrbitRotateZoom>
    {
        public CameraStrategyType strategyType = CameraStrategyType.Normal;

        private NormalCameraStrategy mStrategy;

        public NormalCameraStrategy getCurrentStrategy()
        {
            if (mStrategy == null || mStrategy.GetCameraStrategyType() != strategyType)
            {
                mStrategy = new NormalCameraStrategy(strategyType);
            }
            return mStrategy;
        }

        void LateUpdate()
        {
            getCurrentStrategy().Update(transform);
        }
    }
}
