/*
 * Shared enums, event argument structs and delegates: controller side, motion constraint, line and
 * angle kinds, and the data carried by click, pointer and gaze events. Only Constraint sits inside
 * the Melmeria namespace.
 */
using UnityEngine;

/// <summary>
/// Declared outside the Melmeria namespace, unlike Constraint.
/// </summary>
public enum ControllerSide
{
    Right,
    Left,
    Both,
    None
}

namespace Melmeria
{ 
    public enum Constraint
    {
        None,
        Rotation,
        Translation,
        RotationTranslation
    }
}

public struct ClickedEventArgs
{
    public uint controllerIndex;
    public uint flags;
    public float padX, padY;
}

public delegate void ClickedEventHandler(object sender, ClickedEventArgs e);

public struct PointerEventArgs
{
    public uint controllerIndex;
    public uint flags;
    public float distance;
    public Transform target;
}

public delegate void PointerEventHandler(object sender, PointerEventArgs e);

public struct GazeEventArgs
{
    public float distance;
}

public delegate void GazeEventHandler(object sender, GazeEventArgs e);

public enum LineType
{
    Movement,
    Speed,
    Acceleration,
    All
}

public enum AngleValue
{
    degre,
    radian
}
public enum DataUpdateType
{
    /// <summary>
    /// DataUpdateType has explicit values 11 and 12, so its integer casts give those numbers rather
    /// than 0 and 1.
    /// </summary>
    SpreadSheet = 11,
    Line = 12
}
