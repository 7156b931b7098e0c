// Stand-in for the ad network and the leaderboard service behind ThirdpartyManager. No ad is shown: a
// rewarded ad plays to its end at once and raises the game's reward event; the best reported score is kept
// in memory. It is compiled with the game because it raises the game's events.
using UnityEngine;

public enum RewardType { BattleSoul, CircleExp, ReFusion }

public class ThirdpartyManager : MonoBehaviour
{
	public static ThirdpartyManager Instance;
	public bool bannerShown;
	public int bestScore;

	void Awake()
	{
		Instance = this;
	}

	public void ShowBanner() => bannerShown = true;
	public void HideBanner() => bannerShown = false;

	public void ShowRewardAd(RewardType type)
	{
		switch (type)
		{
			case RewardType.BattleSoul: EventManager.TriggerEvent(MyEvent.Ad_Battle); break;
			case RewardType.CircleExp: EventManager.TriggerEvent(MyEvent.Ad_Circle); break;
			case RewardType.ReFusion: EventManager.TriggerEvent(MyEvent.Ad_Fusion); break;
		}
	}

	public void ReportLeaderBoardScore(int score)
	{
		if (score > bestScore) bestScore = score;
	}

	public void ShowLeaderBoard() => Debug.Log("Leaderboard: best " + bestScore);
}
