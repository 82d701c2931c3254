/*
 * Exports a component tagged with the energy id and no extra attributes, relying on the base
 * element alone.
 */
using Common;
using UnityEngine;

namespace Nebula.Server.Components
{
    [DisallowMultipleComponent]
    [AddComponentMenu("Server/Objects/Components/Energy")]
    public class ServerEnergyComponent : ServerComponent
    {
        [AddComponentMenu("Server/Objects/Components/Energy")]
        public override ComponentID componentID
        {
            get { return ComponentID.energy; }
        }
    }
}
