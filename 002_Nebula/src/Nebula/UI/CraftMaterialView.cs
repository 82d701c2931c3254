/*
 * Shows one crafting ingredient: its ore icon, localized name and an "available/required" count,
 * where available sums the matching ore in the station inventory and the player inventory. Name,
 * count and icon turn green and white when there is enough, and red otherwise.
 */
using Nebula.Client.Res;
using Nebula.Resources;
using UnityEngine;
using UnityEngine.UI;

namespace Nebula.UI
{
    public class CraftMaterialView : MonoBehaviour
    {
        public Image iconImage;
        public Text nameText;
        public Text countText;

        public void SetItem(string id, int count)
        {
            ResMaterialData data = Game.Space.Singleton<NRes>.Get.raw.OreData(id);
            iconImage.overrideSprite = Game.Space.Singleton<NRes>.Get.sprites.OreSprite(id);
            nameText.text = this.ResourceString(data.Name);
            // Ore in both inventories counts toward the requirement: with 3 at the station, 2
            // carried and 4 required, the text reads "5/4" and the row is green.
            int available = GameData.instance.station.StationInventory.ItemCount(Common.InventoryObjectType.Ore, id) + 
                            GameData.instance.inventory.ItemCount(Common.InventoryObjectType.Ore, id);
            countText.text = string.Format("{0}/{1}",available ,count);

            // Equal amounts count as enough, so 4/4 is shown green.
            if (available >= count)
            {
                nameText.color = Color.green;
                countText.color = Color.green;
                iconImage.color = Color.white;
            }
            else
            {
                nameText.color = Color.red;
                countText.color = Color.red;
                iconImage.color = Color.red;
            }
        }
    }
}
