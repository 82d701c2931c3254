using UnityEngine;
using UnityEngine.UI;

using Nebula.Mmo.Attribute;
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
