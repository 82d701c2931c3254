/*
 * Fills five stat bars for a chosen workshop from the workshop stats in NRes. Each stat is divided
 * by 100 and clamped to the 0 to 1 fill range. Start and any workshop without stats empty all
 * bars.
 */
using Common;
using Game.Space;
using Nebula;
using Nebula.Client.Res;
using UnityEngine;
using UnityEngine.UI;

namespace Nebula.UI
{
    public class SelectCharacterWorkshopStatView : MonoBehaviour
    {
        // ui parts
        public Image damageProgress;
        public Image hpProgress;
        public Image speedProgress;
        public Image optimalDistanceProgress;
        public Image criticalChanceProgress;


        void Start()
        {
            Clear();
        }

        public void SetWorkshop(Workshop workshop)
        {
            WorkshopStatData currentWorkshopStat = Singleton<NRes>.Get.raw.workshopStats.GetStat(workshop);

            if ( currentWorkshopStat == null)
            {
                Clear();
            }
            else
            {
                // A stat of 45 fills 0.45 of the bar, and 150 or more fills it completely.
                damageProgress.fillAmount = Mathf.Clamp01( currentWorkshopStat.damage / 100f );
                hpProgress.fillAmount     = Mathf.Clamp01( currentWorkshopStat.hp     / 100f );
                speedProgress.fillAmount  = Mathf.Clamp01( currentWorkshopStat.speed  / 100f );
                optimalDistanceProgress.fillAmount = Mathf.Clamp01( currentWorkshopStat.optimalDistance / 100f );
                criticalChanceProgress.fillAmount  = Mathf.Clamp01( currentWorkshopStat.critChance / 100f );
            }
        }

        /// <summary>
        /// Start and SetWorkshop for an unknown workshop both use this to show empty bars.
        /// </summary>
        void Clear()
        {
            damageProgress.fillAmount = 0;
            hpProgress.fillAmount = 0;
            speedProgress.fillAmount = 0;
            optimalDistanceProgress.fillAmount = 0;
            criticalChanceProgress.fillAmount = 0;
        }
    }
}
