using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Rewarded video ads through the ad service. A finished view grants the Game Over panel's video
/// credits.
/// </summary>
public static class BELBERIAAds
{
	private static string rewardedPlacementId = "rewardedVideo";

	/// <summary>
	/// Set by ForceAdOnNextShow; the next ShowRewardedAd shows even when the service does not
	/// report an ad ready.
	/// </summary>
	private static bool forceAdOnNextShow;

	public static void ForceAdOnNextShow()
	{
		forceAdOnNextShow = true;
	}

	public static void ShowRewardedAd()
	{
		if (!forceAdOnNextShow && !Advertisement.IsReady(rewardedPlacementId))
		{
			Debug.Log("[BELBERIAAds] ShowRewardedAd(). No ad ready. Placement was: " + rewardedPlacementId);
			return;
		}

		forceAdOnNextShow = false;

		ShowOptions options = new ShowOptions();
		options.resultCallback = HandleShowResult;
		Advertisement.Show(rewardedPlacementId, options);
	}

	/// <summary>
	/// Only a finished view is rewarded; UpdateCredits(true) also shows the panel's video-done marker.
	/// </summary>
	static void HandleShowResult(ShowResult aResult)
	{
		switch (aResult)
		{
			case ShowResult.Finished:
				GameOverPanel gameOverPanel = InterfaceScript.instance.transform.Find("GameOverPanel").GetComponent<GameOverPanel>();
				User.details.credits += gameOverPanel.videoCredits;
				Achievements.SetAchievement("MoneyMan", User.details.credits);
				gameOverPanel.UpdateCredits(true);
				Debug.Log("[BELBERIAAds] HandleShowResult(). Ad finished. Credits granted: " + gameOverPanel.videoCredits);
				break;
			case ShowResult.Skipped:
				Debug.Log("[BELBERIAAds] HandleShowResult(). Ad skipped. No credits granted.");
				break;
			case ShowResult.Failed:
				Debug.Log("[BELBERIAAds] HandleShowResult(). Ad failed to show.");
				break;
		}
	}
}
