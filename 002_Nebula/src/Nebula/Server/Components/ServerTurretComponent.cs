/*
 * Tags a scene object with the TURRET component ID; it has no fields or methods beyond that.
 */
using UnityEngine;


namespace Nebula.Server.Components
{
    [DisallowMultipleComponent]
    [AddComponentMenu("Server/Objects/Components/Turret")]
    public class ServerTurretComponent : ServerComponent
    {
        public override Common.ComponentID componentID
        {
            get { return Common.ComponentID.TURRET; }
        }
    }
}
