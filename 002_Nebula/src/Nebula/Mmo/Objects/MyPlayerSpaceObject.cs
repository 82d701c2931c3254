using Common;
using UnityEngine;

namespace Nebula.Mmo.Objects
{
    /// <summary>
    /// The view of the player's own ship.
    /// </summary>
    public class MyPlayerSpaceObject : MonoBehaviour
    {
        public PlayerState controlState { get; private set; }

        public void GotoControlState(PlayerState state)
        {
            controlState = state;
        }
    }
}
