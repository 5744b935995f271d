// Stand-in for the AdMob ads plug-in: no ads are served. It logs each call; a shown
// interstitial closes after a second of game time and tells the object named ManagerGoogle,
// as the SDK does.
using System.Collections;
using UnityEngine;

public class AdmobManager : MonoBehaviour
{
    static AdmobManager _instance;

    public static AdmobManager Instance
    {
        get
        {
            if (!_instance)
            {
                var g = new GameObject("AdmobManager");
                DontDestroyOnLoad(g);
                _instance = g.AddComponent<AdmobManager>();
            }
            return _instance;
        }
    }

    public AdmobAd.AdLayout BannerAdPosition;
    public bool isAdvertsDisabled;

    public void Init(bool banner, bool interstitial) => Debug.Log($"Admob: init (banner {banner}, interstitial {interstitial})");
    public void LoadBanner(bool show) => Debug.Log("Admob: banner loaded");
    public void ShowBanner() => Debug.Log("Admob: banner shown at " + BannerAdPosition);
    public void HideBanner() => Debug.Log("Admob: banner hidden");

    public void DisableAllAds()
    {
        isAdvertsDisabled = true;
        Debug.Log("Admob: all ads disabled");
    }

    /// <summary>True when the interstitial is shown.</summary>
    public bool ShowInterstitial()
    {
        if (isAdvertsDisabled) return false;
        Debug.Log("Admob: interstitial shown");
        StartCoroutine(CloseInterstitial());
        return true;
    }

    IEnumerator CloseInterstitial()
    {
        yield return new WaitForSeconds(1);
        Debug.Log("Admob: interstitial closed");
        GameObject.Find("ManagerGoogle")?.SendMessage("OnFullscreenbannerClosed");
    }
}

public class AdmobAd
{
    public enum AdLayout { Bottom_Centered }

    static readonly AdmobAd _instance = new AdmobAd();
    public static AdmobAd Instance() => _instance;

    public void RepositionBannerAd(AdLayout layout)
    {
        AdmobManager.Instance.BannerAdPosition = layout;
        Debug.Log("Admob: banner moved to " + layout);
    }
}
