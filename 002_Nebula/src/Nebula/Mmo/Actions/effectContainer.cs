using UnityEngine;

namespace Nebula.Mmo.Actions
{
    /// <summary>
    /// A buff effect on a ship: the spawned root object and the effect behaviour on it (or null),
    /// so that what removes the buff can reach both.
    /// </summary>
    public class effectContainer
    {
        public effectContainer(GameObject root, MonoBehaviour effect)
        {
            this.root = root;
            this.effect = effect;
        }

        public GameObject root { get; private set; }
        public MonoBehaviour effect { get; private set; }
    }
}
