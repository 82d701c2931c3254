/*
 * Exports a bot ship component with the bot_ship id and BotShip subtype, adding a difficulty
 * attribute to the multi-component element.
 */
using Common;
using System.Xml.Linq;
using UnityEngine;

namespace Nebula.Server.Components
{
    [AddComponentMenu("Server/Objects/Components/Bot Ship")]
    [DisallowMultipleComponent]
    public class ServerBotShipComponent : ServerMultiComponent
    {
        /// <summary>
        /// Defaults to normal, so a freshly added component exports "normal" until it is changed in
        /// the inspector.
        /// </summary>
        public Difficulty difficulty = Difficulty.normal;

        public override ComponentID componentID
        {
            get { return ComponentID.bot_ship; }
        }

        public override ComponentSubType subType
        {
            get { return ComponentSubType.BotShip; }
        }

        public override XElement ToXElement()
        {
            var componentElement = base.ToXElement();
            componentElement.SetAttributeValue("difficulty", difficulty.ToString());
            return componentElement;
        }
    }
}
