using UnityEngine;

using System.Xml.Linq;

namespace Nebula.Server.Components
{
    [DisallowMultipleComponent]
    [AddComponentMenu("Server/Objects/Components/Race")]
    public class ServerRaceableComponent : ServerComponent
    {
        /// <summary>
        /// Exported by the race's name (its stable spelling among the enum's), so renaming Race members changes the XML.
        /// </summary>
        public Common.Race race;

        public override Common.ComponentID componentID
        {
            get
            {
                return Common.ComponentID.RACE;
            }
        }

        public override XElement ToXElement()
        {
            var xml = base.ToXElement();
            xml.SetAttributeValue("race", Common.CommonUtils.RaceName(race));
            return xml;
        }
    }
}
