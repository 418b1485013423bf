using UnityEngine;

/// <summary>
/// The fonts of the texts: set by the start-up scene, chosen by Helper.InitFont.
/// </summary>
public static class UIFonts
{
    public static Font FontDefault;
    public static int FontSizeDefault;
    public static Font FontSelected;
    public static int FontSizeSelected;
    public static Font FontAlternative;
    public static int FontSizeAlternative;
}
