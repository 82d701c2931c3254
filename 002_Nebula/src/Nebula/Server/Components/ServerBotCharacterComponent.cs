/*
 * Describes a bot's character for export. On top of the multi-component element it reports the
 * bot_character id and the Bot subtype, and writes workshop, level and fraction as attributes.
 */
using Common;
using System.Xml.Linq;
using UnityEngine;

namespace Nebula.Server.Components
{
    [DisallowMultipleComponent]
    [AddComponentMenu("Server/Objects/Components/Bot Character")]
    public class ServerBotCharacterComponent : ServerMultiComponent
    {
        public Workshop workshop;
        public int level;
        public FractionType fraction;

        public override ComponentID componentID
        {
            get { return ComponentID.bot_character; }
        }

        public override ComponentSubType subType
        {
            get { return ComponentSubType.Bot; }
        }

        public override XElement ToXElement()
        {
            var componentElement = base.ToXElement();

            // Enum fields are written by member name, e.g. Workshop.redeye becomes "redeye", and
            // level is written as its integer text.
            componentElement.SetAttributeValue("workshop", workshop.ToString());
            componentElement.SetAttributeValue("level", level.ToString());
            componentElement.SetAttributeValue("fraction", fraction.ToString());

            return componentElement;
        }
    }
}
