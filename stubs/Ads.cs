// Stand-ins for the ad services: AdsManager (banner and AdMob interstitial) and Heyzap's
// interstitial. They show no ad; they keep whether the banner shows and print each call.
using UnityEngine;

public class AdsManager
{
	static AdsManager shared;
	public bool bannerShown;

	public static AdsManager SharedObject()
	{
		return shared ?? (shared = new AdsManager());
	}

	public virtual void ShowBanner()
	{
		bannerShown = true;
		Host.Log("ad: ShowBanner");
	}

	public virtual void HideBanner()
	{
		bannerShown = false;
		Host.Log("ad: HideBanner");
	}

	public virtual void ShowAdmobInterstitial() { Host.Log("ad: ShowAdmobInterstitial"); }

	public virtual void HideAdmobInterstitial() { Host.Log("ad: HideAdmobInterstitial"); }
}

namespace Heyzap
{
	public class HZInterstitialAd
	{
		public static void Show() { Host.Log("ad: HZInterstitialAd.Show"); }
	}
}
