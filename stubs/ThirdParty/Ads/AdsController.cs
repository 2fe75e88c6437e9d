// Stand-in for the game's ad network facade AdsController (interstitials and rewarded videos): no ad is ever available unless a test says so; show calls log a line.
using System;

public class AdsController
{
	static readonly AdsController _instance = new AdsController();
	public static AdsController Instance { get { return _instance; } }

	static bool _video, _interstitial;
	public static void SetVideoAvailableForTests(bool available) { _video = available; }
	public static void SetInterstitialAvailableForTests(bool available) { _interstitial = available; }

	// Raised after a show call: (kind, shown). A show with no ad ready reports shown = false.
	public static event Action<string, bool> AdFinished;

	public bool IsVideoAdsAvailable() { return _video; }
	public bool IsInterstitialAdsAvailable() { return _interstitial; }

	public void ShowInterstitial() { Show("interstitial", _interstitial); }
	public void ShowRewardedVideo() { Show("rewarded video", _video); }

	static void Show(string kind, bool available)
	{
		Console.WriteLine(available ? "Ads: " + kind + " shown" : "Ads: " + kind + " not available");
		if (AdFinished != null) AdFinished(kind, available);
	}
}
