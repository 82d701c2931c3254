/*
 * Configures a shared chest with a drop list and two timing values. All three are appended to the
 * base element as attributes when the server data is exported.
 */
using UnityEngine;

using System.Xml.Linq;
using Nebula.Server.Components;

namespace Nebula.Server.Components
{
    [DisallowMultipleComponent]
    [AddComponentMenu("Server/Objects/Components/Shared Chest")]
    public class ServerSharedChestComponent : ServerComponent
    {
        public Common.DropList dropList;

        /// <summary>
        /// Defaults to -1, which is exported as "-1.00". The same holds for updateDropListInterval.
        /// </summary>
        public float duration = -1f;

        public float updateDropListInterval = -1f;

        public override Common.ComponentID componentID
        {
            get
            {
                return Common.ComponentID.SHARED_CHEST;
            }
        }

        public override XElement ToXElement()
        {
            XElement xml = base.ToXElement();
            xml.SetAttributeValue("duration", duration.ToString("F2", System.Globalization.CultureInfo.InvariantCulture));
            xml.SetAttributeValue("update_drop_list_interval", updateDropListInterval.ToString("F2", System.Globalization.CultureInfo.InvariantCulture));
            // Written through the drop list's own ToString, after the two timings.
            xml.SetAttributeValue("drop_list", dropList.ToString());
            return xml;
        }
    }
}
