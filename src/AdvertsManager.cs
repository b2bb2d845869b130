using UnityEngine;
using UnityEngine.Advertisements;
using System;

/// <summary>
/// Unity Ads front: a rewarded video placement and an interstitial one. The video result goes to
/// the done or failed callback with the ad type (eMyAdsTypes) as an int.
/// </summary>
public class AdvertsManager : MonoBehaviour {

	protected string gameId = "1234567";

	protected string videoPlacement = "rewardedVideo";
	protected string interstitialPlacement = "video";

	// At most one interstitial in this many seconds; the first may show at once.
	protected float interstitialInterval = 60f;
	protected float lastInterstitialTime = -60f;

	protected Action<int> videoDone;
	protected Action<int> videoFailed;

	public void initialize()
	{
		Advertisement.Initialize(gameId, false);
	}

	public void setRewardedVideoCompleted(Action<int> done, Action<int> failed)
	{
		videoDone = done;
		videoFailed = failed;
	}

	/// <summary>
	/// Unity Ads loads its placements by itself, so there is nothing to ask for.
	/// </summary>
	public void cacheVideo()
	{
	}

	public void cacheInterstitial()
	{
	}

	public bool hasVideo()
	{
		return Advertisement.IsReady(videoPlacement);
	}

	public void showVideo()
	{
		ShowOptions options = new ShowOptions();
		options.resultCallback = onVideoResult;
		Advertisement.Show(videoPlacement, options);
	}

	/// <summary>
	/// Only a video watched to its end counts as done; a skipped or failed one is failed.
	/// </summary>
	protected void onVideoResult(ShowResult result)
	{
		if (result == ShowResult.Finished)
		{
			videoDone((int)eMyAdsTypes.VIDEO);
		}
		else
		{
			videoFailed((int)eMyAdsTypes.VIDEO);
		}
	}

	public void showInterstitialIfNeeded()
	{
		if (Time.time - lastInterstitialTime >= interstitialInterval && Advertisement.IsReady(interstitialPlacement))
		{
			lastInterstitialTime = Time.time;
			Advertisement.Show(interstitialPlacement);
		}
	}

	/// <summary>
	/// Passes the player's consent to Unity Ads as its "gdpr.consent" metadata.
	/// </summary>
	public void setAdsTracking(bool consent)
	{
		MetaData gdprMetaData = new MetaData("gdpr");
		gdprMetaData.Set("consent", consent ? "true" : "false");
		Advertisement.SetMetaData(gdprMetaData);
	}
}
