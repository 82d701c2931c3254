/*
 * Declares a component with one private method that has no body.
 */
using UnityEngine;
using UnityEngine.UI;

using Game.Space;
using Nebula;
using Nebula.Resources;

namespace Nebula.UI
{
    public class SelectNextAgroButton : MonoBehaviour
    {

        void FindTarget()
        {

        }
    }
}
