/*
 * Writes a message into one of two labels, tints it by its kind and makes the label visible;
 * FeedbackSystem uses the main label, SmallTextFeedback the small one, and both go through
 * ShowText.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows short messages to the player, coloured by their kind.
/// </summary>
public class FeedbackManager : Singleton<FeedbackManager>
{
    public enum FeedbackType
    {
        Reward,
        Penalty,
        Normal
    }

    public Text feedbackText;
    public Text smallText;

    public void FeedbackSystem(FeedbackType type, string message)
    {
        ShowText(feedbackText, type, message);
    }

    public void SmallTextFeedback(FeedbackType type, string message)
    {
        ShowText(smallText, type, message);
    }

    private void ShowText(Text text, FeedbackType type, string message)
    {
        text.text = message;
        text.color = ColorFor(type);
        // The label is switched on each time, so a label that starts inactive appears with the
        // first message.
        text.gameObject.SetActive(true);
    }

    // Reward green, penalty red, anything else white.
    private Color ColorFor(FeedbackType type)
    {
        switch (type)
        {
            case FeedbackType.Reward:
                return Color.green;
            case FeedbackType.Penalty:
                return Color.red;
            default:
                return Color.white;
        }
    }
}
