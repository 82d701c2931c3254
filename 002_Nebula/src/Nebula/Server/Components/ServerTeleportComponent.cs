/*
 * Tags a TELEPORT object. Adding it also adds the model, Nebula object and race components, which
 * Unity keeps attached while this one is present.
 */
using UnityEngine;

using Nebula.Server.Components;

namespace Nebula.Server.Components
{
    [DisallowMultipleComponent]
    [RequireComponent(typeof(ServerModelComponent))]
    [AddComponentMenu("Server/Objects/Components/Teleport")]
    [RequireComponent(typeof(ServerNebulaObjectComponent))]
    [RequireComponent(typeof(ServerRaceableComponent))]
    public class ServerTeleportComponent : ServerComponent
    {
        public override Common.ComponentID componentID
        {
            get { return Common.ComponentID.TELEPORT; }
        }
    }
}
