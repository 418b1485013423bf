/*
 * Three states a toggle can be in: selected, unselected or disabled.
 */
using UnityEngine;

public enum EToggleState
{
    EToggle_Selected,
    EToggle_Unselected,
    EToggle_Disabled
}
