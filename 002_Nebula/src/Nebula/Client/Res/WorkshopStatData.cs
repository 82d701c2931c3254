using Common;
using Nebula.Resources;

namespace Nebula.Client.Res
{
    /// <summary>
    /// How a workshop's ships compare, each figure on a 0..100 scale. Element &lt;workshop
    /// id="H_Star" hp="" speed="" damage="" crit_chance="" optimal_distance=""/&gt; of
    /// DataClient/workshop_stats.xml.
    /// </summary>
    public class WorkshopStatData
    {
        public WorkshopStatData(sXElement e)
        {
            workshop = ResXml.Enum<Workshop>(e, "id");
            hp = ResXml.Float(e, "hp");
            speed = ResXml.Float(e, "speed");
            damage = ResXml.Float(e, "damage");
            critChance = ResXml.Float(e, "crit_chance");
            optimalDistance = ResXml.Float(e, "optimal_distance");
        }

        public Workshop workshop { get; private set; }
        public float hp { get; private set; }
        public float speed { get; private set; }
        public float damage { get; private set; }
        public float critChance { get; private set; }
        public float optimalDistance { get; private set; }
    }
}
