/*
 * Shows a rating popup and turns the player's star choice into a link read from an XML resource: a
 * low rating opens the forum entry, and a higher one opens the store entry. Picking a rating
 * starts a one-second delay, after which the popup destroys itself and OnDestroy opens the link.
 * OnRateLate instead clears the rating, so nothing opens.
 */
using Game.Space;
using Nebula.UI;
using Nebula.Unity;
using System.Collections;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;

public class RateApp : MonoBehaviour 
{
    public Toggle[] toggles;

    private int rate = -1;
	
    public static void TestShow()
    {
        ShowRateWindow();
    }

	public static void CheckIfNeedShow(int level)
    {
        // The popup is shown only when the first-pass setting is non-zero and the player is at
        // least level 5.
        if (UserSettings.instance.isFirstPass != 0 && level >= 5)
        {
            ShowRateWindow();
        }
    }

    private static void ShowRateWindow()
    {
        GameObject rateApp;
        if (!UserSettings.instance.isPortaitMode)
            rateApp = (GameObject)Object.Instantiate(Singleton<NRes>.Get.prefabs.Get("Prefabs/UI/RateApp"));
        else
            rateApp = (GameObject)Object.Instantiate(Singleton<NRes>.Get.prefabs.Get("Prefabs/UI/Portrait/RateAppPortrait"));

        // The store canvas takes priority over the main canvas; with neither, the popup stays at
        // the scene root.
        if (Singleton<StoreCanvas>.Get)
            rateApp.transform.SetParent(Singleton<StoreCanvas>.Get.transform, false);
        else if (Singleton<MainCanvas>.Get)
            rateApp.transform.SetParent(Singleton<MainCanvas>.Get.transform, false);

        rateApp.transform.localPosition = Vector3.zero;
        rateApp.transform.localScale = Vector3.one;
    }

    public void OnValueChange()
    {
        // After the first pick the rate is fixed, so the toggles turned on below cannot change it.
        if (rate != -1) return;

        for (int i = 0; i < toggles.Length; i++)
        {
            if (toggles[i].isOn)
            {
                rate = i;
                break;
            }
        }

        // Example: with the third toggle on, rate is 2 and toggles 0 to 2 are lit; with none on,
        // rate stays -1 and this loop is skipped.
        for (int i = 0; i <= rate; i++)
        {
            if (!toggles[i].isOn)
                toggles[i].isOn = true;
        }

        StartCoroutine(urlLaunch());
    }

    private IEnumerator urlLaunch()
    {
        yield return new WaitForSeconds(1f);
        Destroy(this.gameObject);
    }

    public void ParseXml()
    {
        string rawXmlText = Resources.Load<TextAsset>("DataClient/RateAppUrl").text;
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.LoadXml(rawXmlText);

        XmlNodeList urlNodes = doc.SelectNodes("urls/url");
        string url = string.Empty;
        string storeIdentifier = "googleStore";

        foreach (XmlNode urlNode in urlNodes)
        {
            string identifier = urlNode.Attributes.GetNamedItem("id").Value;
            // Rates 0 to 2 choose the entry with id forum, and 3 and up choose googleStore; with
            // no match, url stays empty and nothing opens.
            if (this.rate <= 2)
            {
                if (identifier == "forum")
                {
                    url = urlNode.Attributes.GetNamedItem("description").Value;
                    break;
                }
            }
            else
            {
                if (identifier == storeIdentifier)
                {
                    url = urlNode.Attributes.GetNamedItem("description").Value;
                    break;
                }
            }
        }

        if (url != string.Empty)
            Application.OpenURL(url);
    }

    public void OnRateLate()
    {
        rate = -1;
        Destroy(this.gameObject);

        UserSettings.instance.SetFirstPass(true);
    }

    private void OnDestroy()
    {
        // A rate of -1 means there was no pick or OnRateLate ran, so no link is opened.
        if (rate != -1)
        {
            UserSettings.instance.SetFirstPass(false);
            ParseXml();
        }
    }
}
