/*
 * Modal dialog for selling one inventory item, either to an NPC store at a fixed price or to the
 * auction at a price the player enters. Setup only stores the data and raises a flag, and the
 * first Update after that runs Initialize once to fill the header, pick the visible panel and hook
 * up the count slider. The slider reports count changes through OnChanged, which recomputes the
 * store total. The sell buttons send requests through SelectCharacterGame and close the dialog.
 * Price input is limited to digits and clamped to MIN_PRICE to MAX_PRICE both while typing and on
 * submit.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Space;
using Nebula.Client;
using Nebula.Mmo.Games;
using Nebula.Client.Inventory;

namespace Nebula.UI
{
    public class SellView : BaseView, IModalView, ISelectCountSliderListener
    {
        public class InitData
        {
            public ClientInventoryItem item { get; set; }
            public Common.InventoryType inventoryType { get; set; }
        }

        public Toggle storeToggle;
        public Toggle auctionToggle;
        public Image colorImage;
        public Image itemIcon;
        public Text itemName;
        public Text itemDescription;
        public Toggle sellStoreToggle;
        public Toggle sellAuctionToggle;
        public InputField priceInput;
        public Text storePriceText;
        public GameObject sellStoreView;
        public GameObject sellAuctionView;
        public SelectCountSlider selectCountSlider;
        /// <summary>
        /// Returned by GetPrice for empty or unparsable input so that OnPutToAuctionButton sends
        /// nothing.
        /// </summary>
        const int INVALID_PRICE = -1;
        public const int MIN_PRICE = 1;
        public const int MAX_PRICE = 100000;
        ClientInventoryItem mItem;
        Common.InventoryType mInventoryType;

        /// <summary>
        /// Makes Update call Initialize once per Setup call instead of every frame.
        /// </summary>
        bool mNeedInitialize = false;
        object mData;

        public override void Setup(object objData)
        {
            mData = objData;
            mNeedInitialize = true;
        }

        void Initialize (object objData)
        {
            if (mNeedInitialize)
            {
                mNeedInitialize = false;
                // Requires exactly InitData and not a subclass; anything else is logged and the
                // dialog stays empty.
                if (objData == null || objData.GetType() != typeof(InitData))
                {
                    Debug.LogError("Invalid init parameter");
                    return;
                }

                mItem = (objData as InitData).item;
                mInventoryType = (objData as InitData).inventoryType;

                // setup sell item header info: name, icon, color
                colorImage.overrideSprite = NRes.Get.sprites.SpriteColor(mItem.Object);
                itemIcon.overrideSprite = NRes.Get.sprites.SpriteForItem(mItem.Object);
                itemName.text = NRes.Get.strings.inventoryItemNameResolver.Resolve(mItem);
                itemDescription.text = NRes.Get.strings.inventoryItemDescriptionResolver.Resolve(mItem);

                // setup store price
                int storePrice = 0;
                if (!sellStoreView.gameObject.activeSelf) {
                    sellStoreView.gameObject.SetActive(true);
                }
                if (sellAuctionView.gameObject.activeSelf) {
                    sellAuctionView.gameObject.SetActive(false);
                }
                // Shows the store total for the item's full count before the slider takes over.
                UpdatePriceText(mItem.Count);

                // check for binded or exist store price
                if (mItem.Object.binded)
                    Destroy(auctionToggle.gameObject);

                // Without a store price the store option is removed and the auction toggle is
                // switched on and selected.
                if(!GameData.instance.itemPriceCollection.TryGetPrice(mItem.Object,out storePrice))
                {
                    Destroy(sellStoreToggle.gameObject);
                    sellStoreView.SetActive(false);

                    if (auctionToggle.gameObject)
                    {
                        auctionToggle.SetOn(true);
                        auctionToggle.Select();
                    }
                }

                // init count slider
                selectCountSlider.SetListener(this);
                // The listener is set before Select so that count changes from selection reach
                // OnChanged.
                selectCountSlider.Select(mItem);
            }
        }
        
        public void Update()
        {
            Initialize (mData);
        }

        void UpdatePriceText (int count)
        {
            int price = 0;
            // Shows nothing when there is no price collection or no price for this item. For
            // example, a price of 30 with a count of 4 gives "120".
            if(GameData.instance.itemPriceCollection != null)
            {
                if (!GameData.instance.itemPriceCollection.TryGetPrice(mItem.Object, out price))
                {
                    storePriceText.text = string.Empty;
                }
                else
                {
                    storePriceText.text = (price * count).ToString();
                }
            }
            else
            {
                storePriceText.text = string.Empty;
            }
        }

        public void OnSellStoreToggle()
        {
            if (sellStoreToggle.isOn)
            {
                sellStoreView.gameObject.SetActive (true);
                sellAuctionView.gameObject.SetActive (false);
            }
        }

        public void OnSellAuctionToggle()
        {
            if (sellAuctionToggle.isOn)
            {
                sellStoreView.gameObject.SetActive (false);
                sellAuctionView.gameObject.SetActive (true);
            }
        }

        public void OnSellStoreButton()
        {
            int price = 0;
            // get money for item
            if (!GameData.instance.itemPriceCollection.TryGetPrice(mItem.Object, out price))
            {
                Debug.LogErrorFormat("Don't exist price for item = {0}", mItem.Object.Type);
                return;
            }

            // Sends the count from the slider, so it can be lower than the stack size.
            SelectCharacterGame.Instance ().SellToNPC (mInventoryType, mItem.Object.Id, selectCountSlider.count, NetworkGame.Instance ().serverId);
            MainCanvas.Get.Destroy(CanvasPanelType.SellView);
        }

        public void OnPutToAuctionButton()
        {
            int price = GetPrice();

            if (price == INVALID_PRICE)
            {
                return;
            }

            // Only a parsed and clamped price gets this far, since invalid input already returned.
            if (price > 0)
            {
                SelectCharacterGame.Instance().PutToAuction(mItem.Object.Id, mInventoryType, selectCountSlider.count, price);

                // log unity analytics CustomEvent - Auction put
                if (UnityAnalyticsIntegration.Get)
                {
                    UnityAnalyticsIntegration.Get.CustomEvent_AuctionPut(mItem.Object.Type.ToString(), price);
                }

                MainCanvas.Get.Destroy(CanvasPanelType.SellView);
            }
        }

        int GetPrice()
        {
            string txtPrice = priceInput.text.Trim();

            // Empty input is changed to "1" in the field but still refused this time, so the
            // player has to press again.
            if(string.IsNullOrEmpty(txtPrice))
            {
                txtPrice = "1";
                priceInput.text = txtPrice;

                return INVALID_PRICE;
            }

            int parsedPrice = 0;
            if(int.TryParse(txtPrice, out parsedPrice))
            {
                // Out-of-range values are clamped and written back, so "250000" becomes 100000 and
                // is shown in the field.
                parsedPrice = Mathf.Clamp(parsedPrice, MIN_PRICE, MAX_PRICE);
                priceInput.text = parsedPrice.ToString();
            }
            else
            {
                txtPrice = "1";
                priceInput.text = txtPrice;

                return INVALID_PRICE;
            }

            priceInput.text = parsedPrice.ToString();

            return parsedPrice;
        }

        public void OnPriceFieldTextChanged()
        {
            priceInput.text = CheckPriceText(priceInput.text);
        }

        /// <summary>
        /// Keeps only digits, cuts them to 6 characters and clamps the result. For example,
        /// "12a3456789" becomes "123456789", then "123456", then 100000. "0" becomes "1", and text
        /// with no digits gives an empty string. Six digits at most keeps int.Parse within range.
        /// </summary>
        public static string CheckPriceText(string priceInputText)
        {
            string temp = string.Empty;

            foreach(char c in priceInputText)
            {
                if(char.IsDigit(c))
                {
                    temp += c;
                }
            }

            if (string.IsNullOrEmpty(temp.Trim()))
            {
                return temp.Trim();
            }

            if(temp.Length > 6)
            {
                temp = temp.Substring(0, 6);
            }

            int price = int.Parse(temp);
            price = Mathf.Clamp(price, MIN_PRICE, MAX_PRICE);

            return price.ToString();
        }

        public void OnCloseButton()
        {
            MainCanvas.Get.Destroy(CanvasPanelType.SellView);
        }

        public void OnChanged(int count)
        {
            UpdatePriceText(count);
        }

        public void OnCommand(Keyboard.KeyboardCommand command) {

            if(command.code == KeyCode.Escape) {

                OnCloseButton();

            }

        }
    }
}
