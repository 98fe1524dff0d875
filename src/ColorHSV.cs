using UnityEngine;

/// <summary>
/// Makes a colour from hue (degrees), saturation and value.
/// </summary>
public static class ColorHSV
{
    public static Color GetRandomColor(float hue, float saturation, float value)
    {
        return Color.HSVToRGB(hue / 360f, saturation, value);
    }
}
