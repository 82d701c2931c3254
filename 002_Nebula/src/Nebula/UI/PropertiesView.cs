/*
 * Displays a list of key and value rows, each a PropertyView built from the prefab; SetProperties
 * throws away all existing rows and builds one per PropertyData in list order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Nebula.UI
{
    public class PropertiesView : MonoBehaviour
    {
        public GameObject propertyViewPrefab;

        public Transform content;

        private readonly List<PropertyView> mViews = new List<PropertyView>();

        public void ClearProperties()
        {
            foreach (var view in mViews)
            {
                // Destroy takes effect at the end of the frame, so the old rows stay in the
                // hierarchy until then.
                GameObject.Destroy(view.gameObject);
            }
            mViews.Clear();
        }

        void CreateProperty(PropertyData data)
        {
            GameObject obj = GameObject.Instantiate(propertyViewPrefab);
            PropertyView view = obj.GetComponent<PropertyView>();
            view.SetData(data);
            obj.transform.SetParent(content, false);
            mViews.Add(view);
        }

        public void SetProperties(List<PropertyData> properties)
        {
            ClearProperties();
            foreach (var p in properties)
            {
                CreateProperty(p);
            }
        }
    } 
}
