/*
 * Shared static colors for buttons, labels and grid buttons; nothing in this class assigns them,
 * so they hold default values until other code sets them.
 */
using UnityEngine;

public static class UIColors
{
    public static Color32 button_color;
    public static Color32 flat_button_color;
    public static Color32 label_color;
    public static Color32 exit_button_color;
    public static Color32 grid_button_color;
};
