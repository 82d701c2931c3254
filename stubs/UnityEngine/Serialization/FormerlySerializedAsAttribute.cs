// Engine stand-in: marks a field's old serialized name; the stand-in only keeps it.
// The game names this namespace in a using directive (RaiseGenericEventOperation) but marks no field; the class
// keeps the namespace there.
using System;

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true, Inherited = false)]
    public class FormerlySerializedAsAttribute : Attribute { }
}
