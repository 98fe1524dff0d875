// Stand-in for the ads package (FGLEnhance), written for this project from how src/ calls it.
// Interstitials show nothing. A rewarded ad counts as watched to the end: its granted callback
// runs one frame after the call (from a coroutine on a hidden object kept through scene loads),
// never inside the call, since the game sets its reward flag only after the call returns. A test
// may set declineRewarded: the player then skips the ads and the declined callback runs instead.
using System;
using System.Collections;
using UnityEngine;

public static class FGLEnhance
{
    // No values: the game never reads the reward type it is handed.
    public enum RewardType { }

    public static void ShowInterstitialAd(string placement)
    {
        Debug.Log("Ad: interstitial '" + placement + "' (nothing shown)");
    }

    public static bool declineRewarded;

    public static void ShowRewardedAd(string placement, Action<RewardType, int> granted, Action declined, Action unavailable)
    {
        Debug.Log("Ad: rewarded '" + placement + (declineRewarded ? "' skipped" : "' watched to the end"));
        if (declineRewarded) AdRunner.Get().StartCoroutine(AdRunner.NextFrame(declined));
        else AdRunner.Get().StartCoroutine(AdRunner.NextFrame(() => granted(default(RewardType), 1)));
    }

    class AdRunner : MonoBehaviour
    {
        static AdRunner runner;

        internal static AdRunner Get()
        {
            if (runner == null)
            {
                var go = new GameObject("Ads Runner");
                DontDestroyOnLoad(go);
                runner = go.AddComponent<AdRunner>();
            }
            return runner;
        }

        internal static IEnumerator NextFrame(Action call)
        {
            yield return null;
            call();
        }
    }
}
