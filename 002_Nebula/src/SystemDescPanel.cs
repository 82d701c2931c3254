/*
 * Shows a star system's name, peace or attack status, level, owning and attacking races and
 * description. Setup loads the panel prefab from Resources and reads the location's name and level
 * from raw resource data. It takes the attack state and races from the world data for the same id,
 * fills the panel through Init, and places it at the centre of the main canvas found in the scene.
 */
using Nebula;
using UnityEngine;
using UnityEngine.UI;
using Game.Space;
using Nebula.Resources;
using Nebula.Mmo;
using Nebula.UI;
using Nebula.Mmo.Games;

public class SystemDescPanel : MonoBehaviour
{
    public Text systemName;
    public Text systemStatus;
    public Text systemLevel;
    public Text systemOwners;
    public Text systemAttackers;
    public Text systemDesc;

    private StringSubCache<string> m_StringSubCache;
    /// <summary>
    /// Created on first access, so the strings resource is only read when Init first needs it.
    /// </summary>
    private StringSubCache<string> stringSubCache
    {
        get
        {
            if (m_StringSubCache == null)
            {
                m_StringSubCache = new StringSubCache<string>(Singleton<NRes>.Get.strings);
            }

            return m_StringSubCache;
        }
    }

    public void Init(string sName, bool sStatus, string sLevel, string sOwners, string sAttackers, string sDesc)
    {
        systemName.text = string.Format("{0}",stringSubCache.String(sName,sName));
        if (sStatus == false)
        {
            systemStatus.color = Color.green;
            systemStatus.text = "Peaceful";
        }
        else
        {
            systemStatus.color = Color.red;
            systemStatus.text = "Under Attack";
        }
        // Each value is appended to the text the label already holds, so calling Init again on the
        // same panel appends it again.
        systemLevel.text = systemLevel.text + sLevel;
        systemOwners.text = systemOwners.text + sOwners;
        systemAttackers.text = systemAttackers.text + sAttackers;
        systemDesc.text = systemDesc.text + sDesc;

    }

    public static SystemDescPanel Setup(string sId)
    {
        var prefab = Resources.Load("Prefabs/UI/Zone_Desc_View") as GameObject;
        SystemDescPanel panel = GameObject.Instantiate(prefab).GetComponent<SystemDescPanel>();
        panel.Init(Singleton<NRes>.Get.raw.GetLocation(sId).name, GameData.instance.worlds.GetWorld(sId).underAttack,Singleton<NRes>.Get.raw.GetLocation(sId).level.ToString()
            ,Common.CommonUtils.RaceName(GameData.instance.worlds.GetWorld(sId).currentRace), Common.CommonUtils.RaceName(GameData.instance.worlds.GetWorld(sId).attackedRace)
            , " description coming soon");
        panel.transform.SetParent(FindObjectOfType<MainCanvas>().transform);
        // Scale and position are reset after reparenting so the panel sits unscaled at the canvas
        // origin.
        panel.transform.localScale = Vector3.one;
        panel.transform.localPosition = Vector3.zero;
        return panel;
    }

    public void Close()
    {
        Destroy(gameObject);
    }


}
