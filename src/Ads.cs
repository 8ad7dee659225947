/*
 * Wraps Unity Ads so that every request ends in Game.instance.AdComplete, whether the ad was
 * finished, skipped, failed or unavailable. A rewarded request falls back to the plain video
 * placement when its own placement is not ready. The plain video request completes at once when
 * nothing is ready, so a request never stalls for lack of an ad.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class Ads
{
    public static bool inited;
    public static string androidGameId = string.Empty;

    private static System.Action<ShowResult> OnRewardedComplete;
    private static System.Action<ShowResult> OnVideoComplete;


    public static void Init()
    {
        // Config.Init must run first, because adsGameId stays empty until Init copies the platform
        // id into it; the second argument turns on test mode.
        Advertisement.Initialize(Config.adsGameId, true);
    }

    public static void ShowRewardedVideoAd()
    {
        Debug.Log("ShowRewardedVideoAd available " + Advertisement.IsReady("rewardedVideo"));


        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions();
            options.resultCallback = HandleShowResult;

            Advertisement.Show("rewardedVideo",options);
        }
        else
        {
            ShowVideoAd();
        }
    }

    public static void ShowVideoAd()
    {
        Debug.Log("ShowVideoAd available " + Advertisement.IsReady("video"));

        if (Advertisement.IsReady("video"))
        {
            var options = new ShowOptions();
            options.resultCallback = HandleShowResult;
            Advertisement.Show("video", options);
        }
        else
        {
            AdComplete();
        }
    }

    /// <summary>
    /// The result is ignored, so a skipped or failed ad leads to the same flow as a finished one.
    /// </summary>
    static void HandleShowResult(ShowResult result)
    {
        Game.instance.AdComplete();
    }

    public static void AdComplete()
    {
        Debug.Log("AD COMPLETE");
        Game.instance.AdComplete();
    }
}
