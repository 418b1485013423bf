using UnityEngine;

/// <summary>
/// The device's dots per inch across and down.
/// </summary>
public static class DisplayMetricsAndroid
{
    public static float XDPI { get { return Screen.dpi; } }
    public static float YDPI { get { return Screen.dpi; } }
}
