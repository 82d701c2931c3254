using UnityEngine;

namespace Nebula.UI
{
    /// <summary>
    /// The panel where a new character's workshop is chosen; it shows that workshop's ship model.
    /// </summary>
    public class SelectWorkshopView : BaseView
    {
        public GameObject model;

        /// <summary>Removes the workshop's ship model before the panel goes.</summary>
        public void DestroyModel()
        {
            if (model)
            {
                Destroy(model);
                model = null;
            }
        }
    }
}
