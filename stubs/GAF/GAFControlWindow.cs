// Stand-in for the GAF renderer's native window, which is not rebuilt here: it keeps each value
// that GAFNative hands it and draws nothing. Hwnd is a plain Win32 child window.
using System;
using MeltaTor;

internal unsafe struct GAFControlWindow
{
    public IntPtr Hwnd;
    public bool SpaceballRotationIsWrtWCS, SoftShadows, OccludedGlow, ShowMachineAxes;
    public bool ShowFloor, SmoothVertexNormals, EdgeHighlighting, Unzoom80Percent;
    public bool ZoomToFitFirst, ZoomToFitSecond;
    public bool Redraw;
    public int BackdropPosition, ShadowMode, EdgeHighlightComponentColorBlendPercent;
    public double ClipPosition, FitSpacing, SharpEdgeCutoffAngle;
    public ClipMode ClipMode;
    public int QuarterMode;
    public UtString CameraView;
    public byte EdgeRed, EdgeGreen, EdgeBlue;
    public GAFControlWindow* CameraSource;
    public int FlushCount, RefreshCount, DisposeCount;
}

/// <summary>
/// Side of the clipping plane that the renderer cuts away; ClipPlaneMode is cast to it by number.
/// </summary>
internal enum ClipMode
{
    Off,
    Front,
    Back
}
