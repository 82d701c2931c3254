using System.Collections.Generic;
using Common;
using Nebula.Resources;

namespace Nebula.Client.Res
{
    /// <summary>
    /// How one fraction stands to the others. Element &lt;fraction type="WARRIOR"&gt; of
    /// &lt;relation to="WANTED" value="Enemy"/&gt;; a fraction not listed is Any (neutral).
    /// </summary>
    public class ResFractionData
    {
        private readonly Dictionary<FractionType, FractionRelation> mRelations = new Dictionary<FractionType, FractionRelation>();

        public ResFractionData(FractionType type)
        {
            this.type = type;
        }

        public ResFractionData(sXElement e) : this(ResXml.Enum<FractionType>(e, "type"))
        {
            foreach (var relation in e.GetElements("relation"))
            {
                mRelations[ResXml.Enum<FractionType>(relation, "to")] = ResXml.Enum<FractionRelation>(relation, "value");
            }
        }

        public FractionType type { get; private set; }

        public FractionRelation RelationTo(FractionType other)
        {
            FractionRelation relation;
            return mRelations.TryGetValue(other, out relation) ? relation : FractionRelation.Any;
        }
    }
}
