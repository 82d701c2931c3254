/*
 * Tags a PVP_STORE object. Adding it in the editor also brings in the bot, model and Nebula object
 * components, which Unity keeps attached while this one exists.
 */
using UnityEngine;
using Nebula.Server.Components;

namespace Nebula.Server.Components
{
    [DisallowMultipleComponent]
    [RequireComponent(typeof(ServerBotComponent))]
    [AddComponentMenu("Server/Objects/Components/Pvp Store")]
    [RequireComponent(typeof(ServerModelComponent))]
    [RequireComponent(typeof(ServerNebulaObjectComponent))]
    public class ServerPvpStoreComponent : ServerComponent
    {
        public override Common.ComponentID componentID
        {
            get
            {
                return Common.ComponentID.PVP_STORE;
            }
        }
    }
}
