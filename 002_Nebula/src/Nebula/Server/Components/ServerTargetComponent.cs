/*
 * Tags a scene object with the TARGET component ID and adds nothing else, leaving all shared
 * behaviour to ServerComponent.
 */
using UnityEngine;

using Nebula.Server.Components;

namespace Nebula.Server.Components
{
    [DisallowMultipleComponent]
    [AddComponentMenu("Server/Objects/Components/Target")]
    public class ServerTargetComponent:ServerComponent
    {
        public override Common.ComponentID componentID
        {
            get
            {
                return Common.ComponentID.TARGET;
            }
        }

    }
}
