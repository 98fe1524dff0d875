/*
 * Sends the player back to its reset point whenever a player-tagged collider enters this trigger,
 * in any game state; in free roam it also shows a feedback message.
 */
using UnityEngine;

public class MissionPlayerResetter : MonoBehaviour
{

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            GameManager.instance.ResetPlayer();
            if (GameManager.instance.CurrentState == GameManager.GameState.FreeRoamState)
            {
                Singleton<FeedbackManager>.Instance.FeedbackSystem(FeedbackManager.FeedbackType.Normal,
                    "Congrates, you reached the end of the world");
            }
        }
    }
}
