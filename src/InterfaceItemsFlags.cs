/*
 * Bit flags with one bit per item, so values combine with bitwise OR.
 */
using UnityEngine;
using System;

[Flags]
public enum InterfaceItemsFlags
{
    None        = 0,
    Resources   = 1 << 0,
    Goals       = 1 << 1,
    Settings    = 1 << 2,
    Zoom        = 1 << 3,
    FBSignIn    = 1 << 4,
    TapJoy      = 1 << 5,
    GoalsList   = 1 << 6
}
