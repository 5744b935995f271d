using UnityEngine;

public class ManagerGoogle : MonoBehaviour
{
	public static ManagerGoogle Instance;
	
	public static event Callback OnAdsDisabled;
	public static event Callback OnInterstitialShown;
	public static event Callback OnInterstitialClosed;
	
	public delegate void Callback();
	
	/// <summary>
	/// Starts at 0, so no interstitial can show until Time.time reaches bannertime (2 seconds into
	/// the app).
	/// </summary>
	float last_time = 0;
	float bannertime = 2f;

	void Awake()
	{
		// Only the first instance registers and persists across scene loads; later copies are not
		// assigned to Instance.
		if (!Instance) 
		{
			Instance = this;
			DontDestroyOnLoad(this);
		}
	}
	
	void Start()
	{
		Init();
	}
	
	/// <summary>
	/// For interstitial ads and AdMob
	/// </summary>
	public void Init()
	{
		BillingManager.Instance.MapSKU();
		BillingManager.Instance.Init();
		AdmobManager.Instance.Init(true,true);
	}
	
	public void InitFacebook()
	{
	}
	
	void FacebookPost()
	{
	}
	
	public void FacebookButton()
	{
	}
	
	//In scenes that use ads, subscribe to Ad events to listen for the completion of the ad.
	
	//First step: Load the ad
	public void LoadInterstitialAd()
	{
		AdmobManager.Instance.LoadBanner(false); //requests a regular banner that we can use in our scenes
	}
	
	//Second step: Ask to show ad from somewhere in the code
	public bool ShowFullscreenBanner()
	{
		if(IsAdmobDisabled() == false)
		{
			float cur_time = Time.time;
			// For example, after an ad at 10.0s, a request at 11.5s is refused and one at 12.0s is
			// allowed.
			if (cur_time - last_time >= bannertime) //only if it has been at least 2 seconds since the last time
			{
				// The cooldown restarts only when an ad is actually shown, so a failed show leaves
				// the next attempt free to run.
				if(AdmobManager.Instance.ShowInterstitial())
				{
					//Remember this time to avoid showing ads too frequently
					last_time = cur_time;
					
					if (OnInterstitialShown != null)
						OnInterstitialShown();
					
					return true;
				}
			}
		}

		return false;
	}
	
	//third step: do something from the event listener
	public void OnFullscreenbannerClosed()
	{
		if (OnInterstitialClosed != null)
			OnInterstitialClosed();
	}
	
	public void HideSmallBanner()
	{
		AdmobManager.Instance.HideBanner();
	}
	
	public void ShowSmallBanner()
	{
		if(IsAdmobDisabled() == false)
			AdmobManager.Instance.ShowBanner();
	}
	
	public void RepositionSmallBanner(AdmobAd.AdLayout layout)
	{
		if(IsAdmobDisabled() == false)
		{
			// The banner is moved only when its current layout differs from the requested one.
			if(AdmobManager.Instance.BannerAdPosition != layout)
				AdmobAd.Instance().RepositionBannerAd(layout);
		}
	}
	
	public void DisableAdmob()
	{
		AdmobManager.Instance.DisableAllAds();
		
		if (OnAdsDisabled != null)
			OnAdsDisabled();

	}
	
	public bool IsAdmobDisabled()
	{
		return AdmobManager.Instance.isAdvertsDisabled;
	}
	
}
