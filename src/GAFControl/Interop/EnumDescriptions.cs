/*
 * Exposes localized display text for clip-plane, quarter-view, shadow and backdrop-position
 * options as static string properties. Each property reads its key from one shared
 * ResourceManager, created lazily on first access and cached in a static field, so every lookup
 * reuses it and follows the current UI culture.
 */
using System.Diagnostics.CodeAnalysis;

namespace GAFControl.Interop;

public class EnumDescriptions
{
    /// <summary>
    /// Cached manager; null until the ResourceManager getter first runs.
    /// </summary>
    private static global::System.Resources.ResourceManager resourceManager;

    public static global::System.Resources.ResourceManager ResourceManager
    {
        get
        {
            // Create the manager only on first use; later calls return the same instance without
            // rebuilding it.
            if (object.ReferenceEquals(resourceManager, null))
            {
                // Resources are resolved under the base name
                // PreviewWindowHwndHost.EnumDescriptions in the assembly that defines this class,
                // so the embedded resources must carry that name.
                resourceManager = new global::System.Resources.ResourceManager("PreviewWindowHwndHost.EnumDescriptions", typeof(EnumDescriptions).Assembly);
            }
            return resourceManager;
        }
    }

    /// <summary>
    /// Each property name matches its resource key; GetString uses the current UI culture and
    /// returns null when the key is absent.
    /// </summary>
    public static string ClipPlane_Off => ResourceManager.GetString("ClipPlane_Off");

    public static string ClipPlane_Front => ResourceManager.GetString("ClipPlane_Front");

    public static string ClipPlane_Back => ResourceManager.GetString("ClipPlane_Back");

    public static string QuarterViewMode_Off => ResourceManager.GetString("QuarterViewMode_Off");

    public static string QuarterViewMode_Quarter1 => ResourceManager.GetString("QuarterViewMode_Quarter1");

    public static string QuarterViewMode_Quarter2 => ResourceManager.GetString("QuarterViewMode_Quarter2");

    public static string QuarterViewMode_Quarter3 => ResourceManager.GetString("QuarterViewMode_Quarter3");

    public static string QuarterViewMode_Quarter4 => ResourceManager.GetString("QuarterViewMode_Quarter4");

    public static string ShadowMode_Off => ResourceManager.GetString("ShadowMode_Off");

    public static string ShadowMode_On => ResourceManager.GetString("ShadowMode_On");

    public static string ShadowMode_Plane => ResourceManager.GetString("ShadowMode_Plane");

    public static string ShadowMode_PlaneGrid => ResourceManager.GetString("ShadowMode_PlaneGrid");

    public static string ShadowMode_Grid => ResourceManager.GetString("ShadowMode_Grid");

    public static string BackdropPosition_Center => ResourceManager.GetString("BackdropPosition_Center");

    public static string BackdropPosition_TopLeft => ResourceManager.GetString("BackdropPosition_TopLeft");

    public static string BackdropPosition_BottomLeft => ResourceManager.GetString("BackdropPosition_BottomLeft");

    public static string BackdropPosition_TopRight => ResourceManager.GetString("BackdropPosition_TopRight");

    public static string BackdropPosition_BottomRight => ResourceManager.GetString("BackdropPosition_BottomRight");

    public static string BackdropPosition_Tile => ResourceManager.GetString("BackdropPosition_Tile");

    public static string BackdropPosition_None => ResourceManager.GetString("BackdropPosition_None");
}
