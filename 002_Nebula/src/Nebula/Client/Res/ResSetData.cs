using Nebula.Resources;

namespace Nebula.Client.Res
{
    /// <summary>
    /// One module set: the skill a full set gives and its name's string key. Element &lt;set
    /// id="" skill="0x000000FF"/&gt; of DataClient/sets.xml; the name comes from the set names.
    /// </summary>
    public class ResSetData
    {
        public ResSetData(sXElement e, string name)
        {
            Id = e.GetString("id");
            Skill = ResXml.Int(e, "skill");
            Name = name;
        }

        public string Id { get; private set; }
        public int Skill { get; private set; }
        public string Name { get; private set; }
    }
}
