/*
 * Displays a blueprint (scheme) item with the materials it needs and lets the player craft it.
 * Setup takes a ClientInventoryItem, fills one CraftViewMaterialFrame per required material, and
 * disables the craft button if stock falls short of any requirement. Stock for a material is the
 * station inventory count plus the ship inventory count, summed the same way in the frame and in
 * the view's check. Crafting sends an RPC and then shows a one-second progress panel whose
 * completion destroys this panel, while Escape or the close button destroy it directly.
 */
using Common;
using Nebula.Client.Inventory;
using Nebula.Client.Inventory.Objects;
using Nebula.Client.Res;
using Nebula.Keyboard;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Nebula.UI
{
    /// <summary>
    /// Shows one material of a blueprint against the stock of that material in the station and ship.
    /// </summary>
    public class CraftViewMaterialFrame : MonoBehaviour
    {
        public Image    line;
        public Image    frame;

        public Image    icon;

        public Text     nameText;
        public Text     countText;
        /// <summary>
        /// Looks up the material's data and sprite by id and compares the required count with the
        /// combined stock. A shortfall tints the line, the frame and both texts red; otherwise only
        /// the two texts turn green, and the line and frame keep their current colors.
        /// </summary>
        public void SetMaterial(string id , int count)
        {
            ResMaterialData mData = Game.Space.Singleton<NRes>.Get.raw.OreData(id);
            int size = GameData.instance.station.StationInventory.ItemCount(InventoryObjectType.MATERIAL, id) + GameData.instance.inventory.ItemCount(InventoryObjectType.MATERIAL, id);
            nameText.text = this.ResourceString(mData.Name);
            // The stock comes before the amount required, e.g. "3/5" means three held
            // and five needed.
            countText.text = string.Format("{0}/{1}", size, count);
            icon.overrideSprite = Game.Space.Singleton<NRes>.Get.sprites.OreSprite(id);
            // Equal stock counts as enough, so 5 held for 5 needed shows green.
            if (size < count)
            {
                line.color = Color.red;
                frame.color = Color.red;
                nameText.color = Color.red;
                countText.color = Color.red;
            }
            else
            {
                nameText.color = Color.green;
                countText.color = Color.green;
            }
        }

    }

    /// <summary>
    /// A modal panel opened for one scheme item. The close button, Escape and the end of crafting
    /// all destroy the same SchemeCraftView panel.
    /// </summary>
    public class CraftView : BaseView , IModalView
    {
        public Image                    schemeFrame;
        public Image                    schemeColor;
        public Image                    schemeIcon;
        public Text                     schemeName;
        public CraftViewMaterialFrame[] materialFrames;
        public Button                   craftButton;
        public Button                   closeButton;

        string mStrCrafting;
        bool mResourceLoaded;
        /// <summary>
        /// Caches the localized progress label. The flag means only the first call loads it, so
        /// both Setup and OnCraftButton can call this safely in any order.
        /// </summary>
        void LoadResources()
        {
            if (!mResourceLoaded)
            {
                mResourceLoaded = true;
                mStrCrafting = this.ResourceString("CRAFTING");
            }
        }

        ClientInventoryItem mItem;
        /// <summary>
        /// Anything other than an exact ClientInventoryItem is logged as an error, and the view is
        /// left unfilled.
        /// </summary>
        public override void Setup(object objData)
        {
            if (!this.CheckInput(objData))
            {
                Debug.LogError("Invalid input data on CraftView");
                return;
            }
            ClientInventoryItem schemeData      = objData as ClientInventoryItem;
            SchemeInventoryObjectInfo object_info = schemeData.Object as SchemeInventoryObjectInfo;
            mItem = schemeData;
            this.InitMaterialFrames(object_info.CraftMaterials);
            this.schemeColor.overrideSprite = Game.Space.Singleton<NRes>.Get.sprites.SpriteColor(object_info);
            this.schemeIcon.overrideSprite = Game.Space.Singleton<NRes>.Get.sprites.SpriteForItem(object_info);
            this.schemeName.text = Game.Space.Singleton<NRes>.Get.strings.inventoryItemNameResolver.Resolve(schemeData);
            this.schemeName.color = Utils.ItemColor(object_info.MyColor());

            // Only the failing case changes state here, so the frame color and button keep their
            // prefab settings when every material is in stock.
            if (!this.CheckMaterials(object_info.CraftMaterials))
            {
                schemeFrame.color = Color.red;
                craftButton.interactable = false;
            }
            else
            {
            }
            this.LoadResources();
        }

        public void OnCraftButton()
        {
            LoadResources();
            // The request goes out first. The button is then made non-interactable so further
            // clicks do not send it again while the progress panel runs.
            NRPC.TransformInventoryObjectAndMoveToStationHold(mItem.Object.Type, mItem.Object.Id);
            craftButton.interactable = false;
            ActionProgressView.DataObject dData = new ActionProgressView.DataObject()
            {
                ActionText = mStrCrafting,
                Duration = 1.0f,
                CompleteAction = new Action(
                    () =>
                    {
                        // Runs when the one-second progress finishes and closes the craft panel.
                        Game.Space.Singleton<MainCanvas>.Get.Destroy(CanvasPanelType.SchemeCraftView);
                    }
                )
            };
            Game.Space.Singleton<MainCanvas>.Get.Show(CanvasPanelType.ActionProgressView, dData);
        }

        public void OnCloseButton()
        {
            Game.Space.Singleton<MainCanvas>.Get.Destroy(CanvasPanelType.SchemeCraftView);
        }

        bool CheckInput(object item)
        {
            if (item == null)
                return false;
            // This is an exact type comparison, so a subclass of ClientInventoryItem is rejected
            // as well. Null is tested first because GetType cannot be called on it.
            if (item.GetType() != typeof(ClientInventoryItem))
                return false;
            return true;
        }

        /// <summary>
        /// Returns false at the first material whose combined stock is below its requirement. An
        /// empty dictionary yields true.
        /// </summary>
        bool CheckMaterials(Dictionary<string, int> materials)
        {

            bool isEnough = true;
            foreach (KeyValuePair<string, int> kvp in materials)
            {
                int size = GameData.instance.station.StationInventory.ItemCount(InventoryObjectType.MATERIAL, kvp.Key) + GameData.instance.inventory.ItemCount(InventoryObjectType.MATERIAL, kvp.Key);
                if (size < kvp.Value)
                {
                    isEnough = false;
                    break;
                }
            }
            return isEnough;
        }
    
        /// <summary>
        /// Fills frames in dictionary order. Materials past the last frame are still counted but
        /// are not shown. For example, with 5 frames and 3 materials, frames 3 and 4 are hidden;
        /// with 7 materials, no frame is hidden and two materials are not displayed.
        /// </summary>
        void InitMaterialFrames(Dictionary<string, int> cMaterials)
        {

            int cnt = 0;
            foreach(KeyValuePair<string,int> kvp in cMaterials)
            {
                if(cnt < materialFrames.Length)
                {
                    materialFrames[cnt].SetMaterial(kvp.Key, kvp.Value);
                }
                cnt++;
            }
            for(int i = cnt ; i < materialFrames.Length ; ++i)
            {
                materialFrames[i].gameObject.SetActive(false);
            }
        }


        /// <summary>
        /// Escape closes the panel the same way the close button does, and other keys are ignored.
        /// </summary>
        public void OnCommand(KeyboardCommand command)
        {
            if(command.code == KeyCode.Escape)
            {
                OnCloseButton();
            }
        }

    }

    
}
