using UnityEngine;

/// <summary>
/// Turns seconds into clock text: "#0:00" gives m:ss, "#0:00.00" gives m:ss.hh.
/// </summary>
public static class FloatTime
{
    public static string FloatToTime(float seconds, string format)
    {
        // Below zero reads as zero.
        if (seconds < 0)
            seconds = 0;

        if (format == "#0:00.00")
        {
            // Counted in whole hundredths so rounding never shows 60 seconds.
            int hundredths = Mathf.RoundToInt(seconds * 100);
            return (hundredths / 6000) + ":" + (hundredths / 100 % 60).ToString("00") + "." + (hundredths % 100).ToString("00");
        }

        int wholeSeconds = Mathf.FloorToInt(seconds);
        return (wholeSeconds / 60) + ":" + (wholeSeconds % 60).ToString("00");
    }
}
