using Common;
using Nebula.Resources;

namespace Nebula.Client.Res
{
    /// <summary>
    /// One skill of the skills table. Element &lt;skill id="0x000000FF" type="SelfPassiveOn"
    /// target="Self" energy="10"/&gt; of DataClient/skills.xml.
    /// </summary>
    public class ResSkillData
    {
        public ResSkillData(sXElement e)
        {
            id = ResXml.Int(e, "id");
            type = ResXml.Enum<SkillType>(e, "type");
            targetType = ResXml.Enum<SkillTargetType>(e, "target");
            energy = ResXml.Float(e, "energy");
        }

        public int id { get; private set; }
        public SkillType type { get; private set; }
        public SkillTargetType targetType { get; private set; }
        public float energy { get; private set; }
    }
}
