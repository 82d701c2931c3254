using Common;
using Nebula.Server.Components;

namespace Nebula.Server
{
    /// <summary>
    /// Base of the AI components: each AI kind is a sub type of the ai component.
    /// </summary>
    public abstract class ServerBaseAIComponent : ServerMultiComponent
    {
        public override ComponentID componentID
        {
            get { return ComponentID.ai; }
        }
    }
}
