// Stand-in for the TGMediation ad-mediation plug-in: no ads are shown. It keeps the fuel won from rewarded
// ads and the removed-ads state in PlayerPrefs, and the banner state; the ad network (a host or a test)
// raises onRewardedFinish when a rewarded ad has been watched to its end.
using System;
using UnityEngine;

public static class TGMediation {
	public const int MaxRewardCount = 10;
	public static Action onRewardedFinish;
	public static bool bannerVisible = true;

	public static int GetRewardCount () => PlayerPrefs.GetInt ("reward_count");

	public static void AddRewardCount (int amount) => PlayerPrefs.SetInt ("reward_count", GetRewardCount () + amount);

	public static void SetRewardToMax () => PlayerPrefs.SetInt ("reward_count", MaxRewardCount);

	public static void PurchaseRemoveAds () => PlayerPrefs.SetInt ("ads_removed", 1);

	public static void HideBanner () => bannerVisible = false;
}
