using UnityEngine;

namespace Nebula.UI
{
    /// <summary>
    /// The canvas the panel managers put their panels on.
    /// </summary>
    public interface IUICanvas
    {
        Transform myTransform { get; }

        GameObject actionProgressParent { get; }
    }
}
