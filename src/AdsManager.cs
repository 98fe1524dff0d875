/*
 * Shows FGLEnhance interstitial and rewarded ads and turns a completed rewarded ad into a
 * GameManager reward. RewardedAd records the coin amount and reward kind, then starts the ad. When
 * the ad reports a grant, OnRewardGranted shows success feedback and calls the GameManager success
 * method for the recorded kind. A decline or an unavailable ad only clears the Rewarded flag.
 * Players with the "Premium" PlayerPrefs flag set to 1 get no interstitial.
 */
using UnityEngine;

public class AdsManager : Singleton<AdsManager>
{
    public enum RewardType
    {
        Coins,
        Fuel,
        Repair,
        Time,
        DoubleReward

    }

    public bool Rewarded;
    public int RewardedCoins;
    public RewardType CurrentReward;

    //Interstitial Ad from FGLEnhance
    public void INT()
    {
        if (PlayerPrefs.GetInt("Premium") == 1)
            return;//you're premium so no ad for you
        FGLEnhance.ShowInterstitialAd("default");
    }

    //Reward Ad from FGLEnhance
    public void RewardedAd(int _coins, RewardType _type)
    {
        FGLEnhance.ShowRewardedAd("NEUTRAL", OnRewardGranted, OnRewardDeclined, OnRewardUnavailable);
        // Kept for the grant callback; a later RewardedAd call overwrites them.
        RewardedCoins = _coins;
        CurrentReward = _type;
    }

    //Reward for completing Ad
    private void OnRewardGranted(FGLEnhance.RewardType rewardType, int count)
    {
        Singleton<FeedbackManager>.Instance.FeedbackSystem(FeedbackManager.FeedbackType.Reward, "Success");

        // The kind comes from the latest RewardedAd call; the callback's rewardType and count are
        // not used.
        switch (CurrentReward)
        {
            case RewardType.Coins:
                GameManager.instance.StoreFreeCoinsSuccess();
                break;
            case RewardType.Fuel:
                GameManager.instance.FullFuelSuccess();
                break;
            case RewardType.Repair:
                GameManager.instance.FullRepairSuccess();
                break;
            case RewardType.Time:
                GameManager.instance.BonusTimeSuccess();
                break;
            case RewardType.DoubleReward:
                GameManager.instance.DoubleRewardSuccess();
                break;
            default:
                break;
        }
    }

    //You didn't complete the ad
    private void OnRewardDeclined()
    {
        Rewarded = false;
    }

    //No videos available
    private void OnRewardUnavailable()
    {
        Rewarded = false;
    }
}
