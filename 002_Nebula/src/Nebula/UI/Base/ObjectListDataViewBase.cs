/*
 * Shows one row of a nearby-object list: the object's name, its icon tinted by
 * ItemUtils.AgroColor, and its whole-number distance from the player's avatar. The row's Toggle
 * drives targeting. Turning it on targets the object and may turn the camera toward it, while
 * turning off the last toggle in its group clears the avatar's target. UpdateItem assigns and
 * redraws the object, falling back to dashes and a transparent icon whenever the object, the
 * avatar or either view is missing.
 */
using UnityEngine;
using UnityEngine.UI;

using Nebula.Unity;
using Nebula.Mmo.Items;
using Nebula.Mmo.Games;

namespace Nebula.UI.Base
{
    public class ObjectListDataViewBase : MonoBehaviour
    {
        public Text distanceText;
        public Text nameText;
        public Image iconImage;

        private Item mItem;
        private Toggle mToggle;

        /// <summary>
        /// The listener is added in Start, so toggle changes made before Start are not handled;
        /// deselection reads mToggle.group, which must be set.
        /// </summary>
        private void Start()
        {
            mToggle = GetComponent<Toggle>();
            mToggle.onValueChanged.AddListener((bool selected) =>
            {
                OnToggleChanged(selected);
            });
        }

        protected virtual void OnToggleChanged(bool selected)
        {
            if (selected)
            {
                LookAtItem(mItem);
            }
            else if (mToggle.group.AnyTogglesOn() == false && NetworkGame.Instance().Avatar != null && NetworkGame.Instance().Avatar.View)
            {
                NetworkGame.Instance().Avatar.ResetTarget();
            }
        }

        /// <summary>
        /// Static so other code can target an item; it acts only if the network game still knows
        /// the item by type and id and both the item and the avatar have views.
        /// </summary>
        public static void LookAtItem(Item item)
        {
            if (item != null && NetworkGame.Instance().HasItem(item.type, item.id) && item.view)
            {
                MyItem myChar = NetworkGame.Instance().Avatar;

                if (myChar != null && myChar.view)
                {
                    myChar.RequestTarget(item.id, item.type, true);
                    // The camera turns only under the Normal or Touch strategy, toward the vector
                    // from the avatar to the item.
                    if (Game.Space.Singleton<MouseOrbitRotateZoom>.Get.getCurrentStrategy().GetCameraStrategyType() == CameraStrategyType.Normal ||
                        Game.Space.Singleton<MouseOrbitRotateZoom>.Get.getCurrentStrategy().GetCameraStrategyType() == CameraStrategyType.Touch)
                    {
                        Vector3 vector = item.view.transform.position - myChar.view.transform.position;

                        (Game.Space.Singleton<MouseOrbitRotateZoom>.Get.getCurrentStrategy() as NormalCameraStrategy).RotateToTarget(vector, false);
                    }
                }
            }
        }

        private void Clear()
        {
            distanceText.text = "-";
            nameText.text = "-";
            iconImage.overrideSprite = Game.Space.Singleton<NRes>.Get.sprites.TransparentSprite();
        }

        public void UpdateItem(Item item)
        {
            mItem = item;

            if (mItem == null)
            {
                Clear();
                return;
            }

            if (!mItem.View)
            {
                Clear();
                return;
            }

            MyItem character = NetworkGame.Instance().Avatar;

            if (character == null)
            {
                Clear();
                return;
            }

            if (!character.View)
            {
                Clear();
                return;
            }

            // The distance is truncated, not rounded: 152.8 is shown as "152 a.u.".
            float distance = Vector3.Distance(character.View.transform.position, mItem.View.transform.position);

            distanceText.text = string.Format("{0} a.u.", (int)distance);
            nameText.text = mItem.Name;

            iconImage.overrideSprite = mItem.uiIcon;
            iconImage.color = ItemUtils.AgroColor(mItem);
        }
    }
}
