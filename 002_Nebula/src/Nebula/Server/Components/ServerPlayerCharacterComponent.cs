/*
 * Reuses the bot character component unchanged except for its sub type, which becomes
 * PLAYER_CHARACTER instead of whatever the bot character component reports.
 */
using UnityEngine;

using xsdNebula = Common;
using Nebula.Server.Components;

namespace Nebula.Server.Components
{
    [DisallowMultipleComponent]
    [AddComponentMenu("Server/Objects/Components/Player Character")]
    public class ServerPlayerCharacterComponent : ServerBotCharacterComponent
    {
        public override ComponentSubType subType
        {
            get
            {
                return ComponentSubType.PLAYER_CHARACTER;
            }
        }
    }
}
