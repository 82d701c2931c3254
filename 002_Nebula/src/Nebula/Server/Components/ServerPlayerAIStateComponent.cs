/*
 * Tags a scene object with the PLAYER_AI_STATE component ID. It has no fields, so whatever it
 * exports comes from ServerComponent.
 */
using UnityEngine;


namespace Nebula.Server.Components
{
    [DisallowMultipleComponent]
    [AddComponentMenu("Server/Objects/Components/Player AI")]
    public class ServerPlayerAIStateComponent:ServerComponent
    {
        public override Common.ComponentID componentID
        {
            get
            {
                return Common.ComponentID.PLAYER_AI_STATE;
            }
        }
    }
}
