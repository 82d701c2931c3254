/*
 * Shows an offer to buy more bank slots, or hides itself when there is nothing to offer. Setup
 * compares the bank's MaxSlots with the configured maximum and looks up the price for the current
 * slot count. It then fills in the price text and wires the buy button to a yes/no confirmation.
 * The button is disabled while the player's credits are below the price. Hide deactivates the
 * whole object, and Setup calls it whenever no price was shown.
 */
using Nebula.Mmo.Games;
using UnityEngine;
using UnityEngine.UI;
using Common;
using Nebula.Resources;

namespace Nebula.UI
{
    public class BuyBankMaxSlotsView : MonoBehaviour
    {
        public Button buyButton;
        public Text priceText;

        public void Setup()
        {
            // Becomes true only when the bank is below the maximum and a price exists for the
            // current slot count; if it stays false, Hide runs at the end.
            var allow = false;

            if (!bankAlredyHasMaxSlots)
            {
                // The price is chosen by the current slot count, so each purchase moves the lookup
                // to the next entry until maxCount is reached.
                ServerClientCommon.BankSlotPrice price =
                    Game.Space.Singleton<NRes>.Get.raw.bankPrices.GetPriceForSlots(GameData.instance.bank.MaxSlots);

                if (price != null)
                {
                    allow = true;

                    gameObject.ActivateSelf();
                    
                    priceText.text = price.price.ToString();
                    
                    // Attach buy action
                    buyButton.SetSingleListener(() =>
                     {
                         // The price is formatted into the localized warning in orange; only the
                         // Yes callback sends the purchase, while No does nothing.
                         MessageBoxView.CreaseSimpleTwoButton(string.Empty,
                             string.Format(this.ResourceString("buy_slots_warning"), price.price.ToString().Color("orange")),
                             this.ResourceString("yes"),
                             () =>
                             {
                                 // Do buy max slots
                                 SelectCharacterGame.Instance().BuyBankMaxSlots();
                                 WaitView.Create(2f, 10);
                             },
                             this.ResourceString("no"),
                             () => { });
                     });
            
                    // The click listener is attached either way; only interactable decides whether
                    // the player can press it.
                    if (NotEnoughCredits(price.price))
                    {
                        buyButton.interactable = false;
                    }
                    else
                    {
                        buyButton.interactable = true;
                    }
                }
            }

            if (!allow)
            {
                Hide();
            }
        }

        public void Hide()
        {
           gameObject.DeactivateSelf();
        }
        
        /*
           Check if bank has already max slots
        */
        private bool bankAlredyHasMaxSlots
        {
            // True once MaxSlots equals or exceeds maxCount from the price table; Setup then skips
            // the price lookup and hides the view.
            get { return GameData.instance.bank.MaxSlots >= Game.Space.Singleton<NRes>.Get.raw.bankPrices.maxCount; }
        }

        private bool NotEnoughCredits(int count)
        {
            // Strict comparison: with 500 credits and a price of 500 the button stays enabled.
            return GameData.instance.store.credits < count;
        }
    }
}
