/*
 * Shows one attachment of a received mail. SetItem builds a client inventory item from the
 * attachment's object hash and count, then fills the icon, name and count in the item's color. The
 * toggle reports this attachment to the message detail view when switched on, so SetMessageView
 * must have been called before the user can toggle it.
 */
namespace Nebula.UI
{
    using Client.Inventory;
    using Game.Space;
    using UI.Base;
    using UnityEngine;
    using UnityEngine.UI;

    public class MailAttachmentView : MonoBehaviour
    {
        private MailAttachment mAttachment;
        public MailAttachment attachment { get { return mAttachment; } }
        MessageDetailViewBase mMessageView;
        ClientInventoryItem mInventoryItem;
        public ClientInventoryItem inventoryItem { get { return mInventoryItem; } }
        public Image colorImage;
        public Image iconImage;
        public Text nameText;
        public Text countText;
        public Toggle selectToggle;

        void OnEnable()
        {
            selectToggle.onValueChanged.RemoveAllListeners();
            // Only switching on reports a selection. Switching off sends nothing, so the detail
            // view keeps its last selection until another toggle turns on.
            selectToggle.onValueChanged.AddListener(isOn =>
            {
                if (isOn && attachment != null)
                    mMessageView.SetSelectedAttachment(attachment);
            });
        }

        public void SetItem(MailAttachment attachment)
        {
            mAttachment = attachment;
            // The item built here is what every display line below reads, including the count
            // text.
            mInventoryItem = new ClientInventoryItem(InventoryObjectInfoFactory.Get(mAttachment.objectHash), mAttachment.count);
            colorImage.overrideSprite = Singleton<NRes>.Get.sprites.SpriteColor(inventoryItem.Object);
            iconImage.overrideSprite = Singleton<NRes>.Get.sprites.SpriteForItem(inventoryItem.Object);
            nameText.text = Singleton<NRes>.Get.strings.inventoryItemNameResolver.Resolve(inventoryItem);
            countText.text = inventoryItem.Count.ToString();
            UpdateTextColors();
        }

        void UpdateTextColors()
        {
            // Name and count share one color derived from the item object's own color.
            nameText.color = Utils.ItemColor(inventoryItem.Object.MyColor());
            countText.color = Utils.ItemColor(inventoryItem.Object.MyColor());
        }

        public void SetMessageView(MessageDetailViewBase messageView)
        {
            mMessageView = messageView;
        }
    }
}
