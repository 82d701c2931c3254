using Nebula;
using Nebula.Unity;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The ad window the ad button opens: it shows the provider's ad while open, and the time it opens
/// becomes the last-ad time the ad button's timer counts from.
/// </summary>
public class AdsWindowPopup : MonoBehaviour
{
    public Button closeButton;

    void Start()
    {
        AdsManager.ShowAds(true);
        UserSettings.instance.ResetAdsTime();
        closeButton.SetSingleListener(() => Destroy(gameObject));
    }

    void OnDestroy()
    {
        AdsManager.ShowAds(false);
    }
}
