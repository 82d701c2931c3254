/*
 * Shows one group member's row: name, leader badge, workshop icon, level and a health bar.
 * SetMember stores the member, then looks up the member's world item through NetworkGame by
 * gameRefID. The item's character component supplies the workshop sprite and level, and its
 * damagable component supplies the health bar and text. When the lookup fails or a component is
 * missing, the matching widgets are hidden or blanked. The toggle opens a GroupContextActions menu
 * and gives it the stored member.
 */
namespace Nebula.UI
{
    using Game;

    using UnityEngine;
    using UnityEngine.UI;

    using Nebula.Client;
    using Nebula.Mmo;
    using Nebula.Mmo.Games;
    using Nebula.Mmo.Items;
    using Nebula.Mmo.Items.Components;

    public class GroupMemberView : MonoBehaviour
    {
        public Image     workshopImage;
        public Text      memberNameText;
        public Text      memberHealthText;
        public Image     healthProgress;
        public Text      levelText;
        public Image     isLeaderImage;
        public Toggle    contextActionsToggle;
        public GroupContextActions contextMenu;

        /// <summary>
        /// Set only by SetMember and handed to the context menu, so it stays null until SetMember
        /// has run.
        /// </summary>
        GroupMember mGroupMember;

        void Start ()
        {
            return;
        }

        void OnEnable ()
        {
            return;
        }

        /// <summary>
        /// Meant as the toggle's change handler; it reads contextActionsToggle.isOn instead of
        /// taking a parameter. The menu object is activated before SetupMemberActions fills it with
        /// the stored member.
        /// </summary>
        public void OnActionToggleClicked ()
        {
            if (contextActionsToggle.isOn)
            {
                Debug.Log("Open context menu " + gameObject.name.Color("green"));
                OpenContextMenu();
                contextMenu.SetupMemberActions(mGroupMember);
            }
            else
            {
                Debug.Log("Close context menu " + gameObject.name.Color("green"));
                CloseContextMenu();
            }
        }

        /// <summary>
        /// The member must not be null, because its fields are read directly. MyGroupView calls
        /// this on every refresh, so each run must fully overwrite or clear what an earlier call
        /// showed.
        /// </summary>
        public void SetMember (GroupMember member)
        {
            mGroupMember = member;
            Item mmoItem;
            // If the client holds no item for this gameRefID, every item-based widget is hidden or
            // blanked, and only the name and leader badge are still filled in below.
            if (NetworkGame.Instance().TryGetItem(0, mGroupMember.gameRefID, out mmoItem))
            {
                var mmoCharacter = mmoItem.character;
                if (mmoCharacter != null)
                {
                    ActivateWorkshop();
                    var workshop = mmoCharacter.workshop;
                    workshopImage.overrideSprite = NRes.Get.sprites.WorkshopSprite(workshop);
                    levelText.text = mmoCharacter.level.ToString();
                }
                else
                {
                    // This branch also clears health, but the damagable check right after can show
                    // the health bar again for an item that has no character.
                    DeactivateWorkshop();
                    ClearHealthText();
                    DeactivateHealthProgress();
                    ClearLevelText();
                }

                var mmoDamagable = mmoItem.damagable;
                if (mmoDamagable != null)
                {
                    ActivateHealthProgress();
                    var health = (int)mmoDamagable.health;
                    var maxHealth = (int)mmoDamagable.maxHealth;
                    // The zero test uses the truncated maxHealth, while the ratio uses the raw
                    // values. For example, health 30 and maxHealth 60 give 0.5, and a maxHealth
                    // below 1 truncates to 0 and gives an empty bar.
                    var fillAmount = maxHealth == 0 ? 0f : Mathf.Clamp01(mmoDamagable.health / mmoDamagable.maxHealth);
                    healthProgress.fillAmount = fillAmount;
                    // A full bar is white and an empty one red; at 0.5 the colour is halfway
                    // between them.
                    healthProgress.color = Color.Lerp(Color.red, Color.white, fillAmount);
                    // Shows the truncated values, so health 37.9 of 50 reads "37/50".
                    memberHealthText.text = string.Format("{0}/{1}", health, maxHealth);
                }
                else
                {
                    ClearHealthText();
                    DeactivateHealthProgress();
                }
            }
            else
            {
                DeactivateWorkshop();
                ClearHealthText();
                DeactivateHealthProgress();
                ClearLevelText();
            }

            // The name and leader badge do not depend on the item lookup, so they are refreshed on
            // every call.
            memberNameText.text = mGroupMember.login;

            if (mGroupMember.isLeader)
                ActivateLeaderImage();
            else
                DeactivateLeaderImage();
        }

        void OpenContextMenu ()
        {
            contextMenu.ActivateSelf();
        }

        /// <summary>
        /// Public so other code can close the menu. Turning the toggle off fires
        /// OnActionToggleClicked again, which calls this method once more; that second call
        /// deactivates the menu and leaves the toggle unchanged.
        /// </summary>
        public void CloseContextMenu ()
        {
            contextMenu.DeactivateSelf();

            if (contextActionsToggle.isOn)
                contextActionsToggle.isOn = false;
        }

        /// <summary>
        /// This and the following show/hide helpers call SetActive only when the state actually
        /// changes, so the periodic refresh makes no redundant activation calls.
        /// </summary>
        void ActivateLeaderImage ()
        {
            if (!isLeaderImage.gameObject.activeSelf)
                isLeaderImage.gameObject.SetActive(true);
        }

        void DeactivateLeaderImage ()
        {
            if (isLeaderImage.gameObject.activeSelf)
                isLeaderImage.gameObject.SetActive(false);
        }

        void ClearLevelText ()
        {
            levelText.text = string.Empty;
        }

        void ClearHealthText()
        {
            memberHealthText.text = string.Empty;
        }

        void DeactivateHealthProgress()
        {
            // Works on the image's parent object, so the whole container holding the bar is shown
            // or hidden, not just the fill image.
            if (healthProgress.transform.parent.gameObject.activeSelf)
                healthProgress.transform.parent.gameObject.SetActive(false);
        }

        void ActivateHealthProgress()
        {
            if (!healthProgress.transform.parent.gameObject.activeSelf)
                healthProgress.transform.parent.gameObject.SetActive(true);
        }

        void DeactivateWorkshop()
        {
            if (workshopImage.gameObject.activeSelf)
                workshopImage.gameObject.SetActive(false);
        }

        void ActivateWorkshop()
        {
            if (!workshopImage.gameObject.activeSelf)
                workshopImage.gameObject.SetActive(true);
        }

    }

}
