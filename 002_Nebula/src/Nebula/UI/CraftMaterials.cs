/*
 * Fills a fixed pool of CraftMaterialView slots from an ore-id-to-count dictionary, in the
 * dictionary's enumeration order, and deactivates the slots it did not use.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Nebula.UI
{
    public class CraftMaterials : MonoBehaviour
    {
        public CraftMaterialView[] views;

        public void SetMaterials(Dictionary<string, int> dict)
        {
            int index = 0;
            foreach (var item in dict)
            {
                // Entries beyond the number of views are skipped, but index still counts them, so
                // the hiding loop below then does nothing.
                if (index < views.Length)
                {
                    if (!views[index].gameObject.activeSelf)
                    {
                        views[index].gameObject.SetActive(true);
                    }

                    views[index].SetItem(item.Key, item.Value);
                }
                index++;
            }
            // Example: with 5 views and 3 entries, views 3 and 4 are deactivated.
            for (int i = index; i < views.Length; i++)
            {
                if (views[i].gameObject.activeSelf)
                {
                    views[i].gameObject.SetActive(false);
                }
            }
        }
    }
}
