using UnityEngine;

namespace Nebula.UI
{
    /// <summary>
    /// The ship model the character screens show; mModel is the one shown now.
    /// </summary>
    public class SelectCharacterShip : MonoBehaviour
    {
        public static GameObject mModel;

        void Awake()
        {
            mModel = gameObject;
        }

        void OnDestroy()
        {
            if (mModel == gameObject)
            {
                mModel = null;
            }
        }
    }
}
