/*
 * Abstract base for combat AI components. It adds a use_hit_prob_for_agro flag, written as "True"
 * or "False", to the base AI element.
 */
using System.Xml.Linq;

namespace Nebula.Server.Components
{
    public abstract class ServerCombatBaseAIComponent : ServerBaseAIComponent
    {
        public bool useHitProbForAgro = false;

        public override XElement ToXElement()
        {
            var componentElement = base.ToXElement();
            componentElement.SetAttributeValue("use_hit_prob_for_agro", useHitProbForAgro.ToString());
            return componentElement;
        }
    }
}
