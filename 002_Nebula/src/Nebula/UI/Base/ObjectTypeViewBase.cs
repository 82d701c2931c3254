/*
 * Drives a toggle for one object category. Selecting it opens the ObjectTypeList for that
 * category, and every frame it shows a localized label followed by how many objects of that
 * category are listed.
 */
using UnityEngine;
using UnityEngine.UI;

using Nebula.Unity;
using Nebula.Mmo.Items;

namespace Nebula.UI.Base
{
    public class ObjectTypeViewBase : MonoBehaviour
    {
        public Text objectTypeText;
        public Text objectCountText;

        public ObjectTypeList.ObjectType objectType;

        protected Toggle mToggle;

        private string mFounded;

        public virtual void Start()
        {
            mToggle = GetComponent<Toggle>();
            mToggle.onValueChanged.AddListener((bool selected) =>
            {
                OnSelected(selected);
            });

            objectTypeText.text = ObjectTypeList.GetTypeName(objectType);

            CheckResources();
        }

        protected virtual void OnSelected(bool selected)
        {
            if (selected)
            {
                Game.Space.Singleton<ObjectTypeList>.Get.ShowList(objectType);
            }
            else if (mToggle.group.AnyTogglesOn() == false && !UserSettings.instance.isPortaitMode)
            {
                Game.Space.Singleton<ObjectTypeList>.Get.HideList();
            }
        }

        private void CheckResources()
        {
            // The lookup is retried every frame until it returns non-empty text.
            if (string.IsNullOrEmpty(mFounded))
            {
                mFounded = this.ResourceString("OBJECT_FOUNDED");
            }
        }

        public void Update()
        {
            CheckResources();

            // The count is read again each frame from ObjectTypeList.GetItems.
            var items = ObjectTypeList.GetItems(objectType);

            objectCountText.text = string.Format("{0} {1}", mFounded, items.Count);
        }
    }
}
