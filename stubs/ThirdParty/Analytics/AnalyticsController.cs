// Stand-in for the game's analytics facade AnalyticsController (kills, deaths, levels, quests, wheel, rating, social links): one log line per event, no SDK.
using System;

public class AnalyticsController
{
	static readonly AnalyticsController _instance = new AnalyticsController();
	public static AnalyticsController Instance { get { return _instance; } }

	static void Track(string name, object param = null)
	{
		string e = param == null ? name : name + " " + param;
		Console.WriteLine("Analytics: " + e);
	}

	public void PlayerDied() { Track("PlayerDied"); }
	public void KillTotal() { Track("KillTotal"); }
	public void KillEnemy(string enemyName) { Track("KillEnemy", enemyName); }
	public void SetUserLevel(int level) { Track("SetUserLevel", level); }
	public void FindMate() { Track("FindMate"); }
	public void QuestDone() { Track("QuestDone"); }
	public void Claim() { Track("Claim"); }
	public void RateGame() { Track("RateGame"); }
	public void DontRateGame() { Track("DontRateGame"); }
	public void RateWindowShown() { Track("RateWindowShown"); }
	public void TrackFreeSpin() { Track("TrackFreeSpin"); }
	public void TrackPaidSpin() { Track("TrackPaidSpin"); }
	public void TrackSkipWithVideo() { Track("TrackSkipWithVideo"); }
	public void Fb() { Track("Fb"); }
	public void Tw() { Track("Tw"); }
	public void Vk() { Track("Vk"); }
}
