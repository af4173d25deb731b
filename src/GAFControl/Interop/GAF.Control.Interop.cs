/*
 * Declares four display-option enumerations in which every member carries a
 * LocalizedDescriptionAttribute that pairs it with the EnumDescriptions type and a key string, so
 * each choice has a description key alongside its value.
 */
using MastercamExtensions.Localization;

namespace GAFControl.Interop
{
    /// <summary>
    /// No values are assigned, so they run from Center at 0 to None at 6; inserting or reordering
    /// members changes the numbers of all later ones, and a new member follows the pattern with its
    /// own attribute and key.
    /// </summary>
    public enum BackdropPosition
    {
        [LocalizedDescriptionAttribute(typeof(EnumDescriptions), "BackdropPosition_Center")]
        Center,
        [LocalizedDescriptionAttribute(typeof(EnumDescriptions), "BackdropPosition_TopLeft")]
        TopLeft,
        [LocalizedDescriptionAttribute(typeof(EnumDescriptions), "BackdropPosition_BottomLeft")]
        BottomLeft,
        [LocalizedDescriptionAttribute(typeof(EnumDescriptions), "BackdropPosition_TopRight")]
        TopRight,
        [LocalizedDescriptionAttribute(typeof(EnumDescriptions), "BackdropPosition_BottomRight")]
        BottomRight,
        [LocalizedDescriptionAttribute(typeof(EnumDescriptions), "BackdropPosition_Tile")]
        Tile,
        [LocalizedDescriptionAttribute(typeof(EnumDescriptions), "BackdropPosition_None")]
        None
    }

    /// <summary>
    /// Off is 0, which is also the default value of an uninitialized ClipPlaneMode; Front is 1 and
    /// Back is 2.
    /// </summary>
    public enum ClipPlaneMode
    {
        [LocalizedDescriptionAttribute(typeof(EnumDescriptions), "ClipPlane_Off")]
        Off,
        [LocalizedDescriptionAttribute(typeof(EnumDescriptions), "ClipPlane_Front")]
        Front,
        [LocalizedDescriptionAttribute(typeof(EnumDescriptions), "ClipPlane_Back")]
        Back
    }

    /// <summary>
    /// Off at 0 is the default, and Quarter1 to Quarter4 take the values 1 to 4, so each quarter's
    /// number equals its integer value.
    /// </summary>
    public enum QuarterViewMode
    {
        [LocalizedDescriptionAttribute(typeof(EnumDescriptions), "QuarterViewMode_Off")]
        Off,
        [LocalizedDescriptionAttribute(typeof(EnumDescriptions), "QuarterViewMode_Quarter1")]
        Quarter1,
        [LocalizedDescriptionAttribute(typeof(EnumDescriptions), "QuarterViewMode_Quarter2")]
        Quarter2,
        [LocalizedDescriptionAttribute(typeof(EnumDescriptions), "QuarterViewMode_Quarter3")]
        Quarter3,
        [LocalizedDescriptionAttribute(typeof(EnumDescriptions), "QuarterViewMode_Quarter4")]
        Quarter4
    }

    /// <summary>
    /// Off is 0 and the default; these keys use the full ShadowMode_ prefix, while ClipPlaneMode
    /// keys use the shorter ClipPlane_.
    /// </summary>
    public enum ShadowMode
    {
        [LocalizedDescriptionAttribute(typeof(EnumDescriptions), "ShadowMode_Off")]
        Off,
        [LocalizedDescriptionAttribute(typeof(EnumDescriptions), "ShadowMode_On")]
        On,
        [LocalizedDescriptionAttribute(typeof(EnumDescriptions), "ShadowMode_Plane")]
        Plane,
        [LocalizedDescriptionAttribute(typeof(EnumDescriptions), "ShadowMode_PlaneGrid")]
        PlaneGrid,
        [LocalizedDescriptionAttribute(typeof(EnumDescriptions), "ShadowMode_Grid")]
        Grid
    }
}
