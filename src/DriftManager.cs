using UnityEngine;

/// <summary>
/// Tells the player when a drift has failed.
/// </summary>
public class DriftManager : Singleton<DriftManager>
{
    public void DriftFailed()
    {
        Singleton<FeedbackManager>.Instance.FeedbackSystem(FeedbackManager.FeedbackType.Penalty, "Drift Failed");
    }
}
