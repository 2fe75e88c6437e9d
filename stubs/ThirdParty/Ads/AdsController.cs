// Stand-in for the game's ad network facade AdsController (interstitials and rewarded videos): no ad is ever available; show calls log a line.
using System;

public class AdsController
{
	static readonly AdsController _instance = new AdsController();
	public static AdsController Instance { get { return _instance; } }

	public bool IsVideoAdsAvailable() { return false; }
	public bool IsInterstitialAdsAvailable() { return false; }

	public void ShowInterstitial() { Show("interstitial"); }
	public void ShowRewardedVideo() { Show("rewarded video"); }

	static void Show(string kind)
	{
		Console.WriteLine("Ads: " + kind + " not available");
	}
}
