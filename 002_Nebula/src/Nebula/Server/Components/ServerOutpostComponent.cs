/*
 * Tags a scene object with the OUTPOST component ID and adds no data of its own; its ToString
 * returns the base text unchanged.
 */
using UnityEngine;


namespace Nebula.Server.Components
{
    [DisallowMultipleComponent]
    [AddComponentMenu("Server/Objects/Components/Outpost")]
    public class ServerOutpostComponent : ServerComponent
    {
        public override Common.ComponentID componentID
        {
            get { return Common.ComponentID.OUTPOST; }
        }

        public override string ToString()
        {
            return base.ToString();
        }
    }
}
