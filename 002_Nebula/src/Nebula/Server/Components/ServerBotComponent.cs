/*
 * Exports a bot component with the bot id, writing the chosen bot item subtype by enum name as the
 * bot_sub_type attribute.
 */
using Common;
using System.Xml.Linq;
using UnityEngine;

namespace Nebula.Server.Components
{

	[AddComponentMenu("Server/Objects/Components/Bot")]
	[DisallowMultipleComponent]
	public class ServerBotComponent : ServerComponent {

		public BotItemSubType subType;

		public override ComponentID componentID
		{
			get { return ComponentID.bot; }
		}

		public override XElement ToXElement()
		{
			var componentElement = base.ToXElement();
			componentElement.SetAttributeValue( "bot_sub_type", subType.ToString()) ;
			return componentElement;
		}
	}

}
