/*
 * Tags a SERVER_STATION object. Adding it also adds the Nebula object, raceable model and race
 * components, which stay attached while this one exists.
 */
using UnityEngine;

using Nebula.Server.Components;

namespace Nebula.Server.Components
{
    [DisallowMultipleComponent]
    [AddComponentMenu("Server/Objects/Components/Server Station")]
    [RequireComponent(typeof(ServerNebulaObjectComponent))]
    [RequireComponent(typeof(ServerRaceableModelComponent))]
    [RequireComponent(typeof(ServerRaceableComponent))]
    public class ServerStationComponent : ServerComponent
    {
        public override Common.ComponentID componentID
        {
            get { return Common.ComponentID.SERVER_STATION; }
        }
    }
}
