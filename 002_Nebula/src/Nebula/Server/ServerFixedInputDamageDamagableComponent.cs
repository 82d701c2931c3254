using Common;
using Nebula.Server.Components;

namespace Nebula.Server
{
    /// <summary>
    /// Base of the damagable components that take a fixed damage per hit; each kind is a sub type.
    /// </summary>
    public abstract class ServerFixedInputDamageDamagableComponent : ServerMultiComponent
    {
        public override ComponentID componentID
        {
            get { return ComponentID.damagable; }
        }
    }
}
