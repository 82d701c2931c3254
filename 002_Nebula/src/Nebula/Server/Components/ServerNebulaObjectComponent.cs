using Common;
using UnityEngine;

namespace Nebula.Server.Components
{
    /// <summary>
    /// Marks a world object of the game's own kind (planets, stations, teleports, stores).
    /// </summary>
    [DisallowMultipleComponent]
    [AddComponentMenu("Server/Objects/Components/Nebula Object")]
    public class ServerNebulaObjectComponent : ServerComponent
    {
        public override ComponentID componentID
        {
            get { return ComponentID.nebula_object; }
        }
    }
}
