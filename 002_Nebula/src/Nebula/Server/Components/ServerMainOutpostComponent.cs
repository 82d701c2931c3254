/*
 * Tags a scene object with the MAIN_OTPOST component ID. The class adds no fields, so everything
 * else, including any XML export, is inherited from ServerComponent.
 */
using UnityEngine;
using Nebula.Server.Components;
using Nebula.Server;

namespace Nebula.Server.Components
{
    [DisallowMultipleComponent]
    [AddComponentMenu("Server/Objects/Components/Main Outpost")]
    public class ServerMainOutpostComponent:ServerComponent
    {
        public override Common.ComponentID componentID
        {
            get
            {
                return Common.ComponentID.MAIN_OTPOST;
            }
        }
    }
}
