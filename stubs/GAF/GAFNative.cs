// Stand-in for the GAF renderer's native functions, which are not rebuilt here: each one stores
// what it is handed in the GAFControlWindow, and the window is a plain Win32 child window that
// draws nothing.
using System;
using System.Runtime.InteropServices;
using MeltaTor;

internal static unsafe class GAFNative
{
    private const int WS_CHILD = 0x40000000;
    private const int WS_VISIBLE = 0x10000000;

    [DllImport("user32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
    private static extern IntPtr CreateWindowEx(int exStyle, string className, string windowName, int style, int x, int y, int width, int height, IntPtr parent, IntPtr menu, IntPtr instance, IntPtr param);

    [DllImport("user32.dll", SetLastError = true)]
    private static extern bool DestroyWindow(IntPtr hwnd);

    public static GAFControlWindow* CreateControlWindow(IntPtr parent)
    {
        var window = (GAFControlWindow*)Marshal.AllocHGlobal(sizeof(GAFControlWindow));
        *window = default;
        window->Hwnd = CreateWindowEx(0, "STATIC", string.Empty, WS_CHILD | WS_VISIBLE, 0, 0, 0, 0, parent, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
        return window;
    }

    public static void DestroyControlWindow(GAFControlWindow* window)
    {
        if (window->Hwnd != IntPtr.Zero)
            DestroyWindow(window->Hwnd);
        UtString.Release(&window->CameraView);
        Marshal.FreeHGlobal((IntPtr)window);
    }

    /// <summary>
    /// Frees the string's native buffer, if it holds one, and leaves it empty.
    /// </summary>
    public static void ClearString(UtString* target)
    {
        long* buffer = (long*)target;
        if (*buffer != 0)
            Marshal.FreeHGlobal(new IntPtr(*buffer));
        *buffer = 0;
    }

    public static void SetCameraView(GAFControlWindow* window, string name)
    {
        ClearString(&window->CameraView);
        *(long*)&window->CameraView = (long)Marshal.StringToHGlobalUni(name);
    }

    public static void SetCameraSource(GAFControlWindow* window, GAFControlWindow* source) => window->CameraSource = source;

    public static void SetEdgeColor(GAFControlWindow* window, byte red, byte green, byte blue)
    {
        window->EdgeRed = red;
        window->EdgeGreen = green;
        window->EdgeBlue = blue;
    }

    public static void SetQuarterMode(GAFControlWindow* window, int mode) => window->QuarterMode = mode;

    public static void SetClipMode(GAFControlWindow* window, ClipMode mode) => window->ClipMode = mode;

    public static void DisposeControlWindow(GAFControlWindow* window) => window->DisposeCount++;

    public static void FlushControlWindow(GAFControlWindow* window) => window->FlushCount++;

    public static void RefreshControlWindow(GAFControlWindow* window) => window->RefreshCount++;

    public static void SetWindowRedraw(GAFControlWindow* window, bool redraw) => window->Redraw = redraw;

    public static void ZoomToFit(GAFControlWindow* window, bool first, bool second)
    {
        window->ZoomToFitFirst = first;
        window->ZoomToFitSecond = second;
    }

    public static void SetSpaceballRotationIsWrtWCS(GAFControlWindow* window, bool value) => window->SpaceballRotationIsWrtWCS = value;

    public static void SetSoftShadows(GAFControlWindow* window, bool value) => window->SoftShadows = value;

    public static void SetOccludedGlow(GAFControlWindow* window, bool value) => window->OccludedGlow = value;

    public static void SetShowMachineAxes(GAFControlWindow* window, bool value) => window->ShowMachineAxes = value;

    public static void SetShowFloor(GAFControlWindow* window, bool value) => window->ShowFloor = value;

    public static void SetSmoothVertexNormals(GAFControlWindow* window, bool value) => window->SmoothVertexNormals = value;

    public static void SetEdgeHighlighting(GAFControlWindow* window, bool value) => window->EdgeHighlighting = value;

    public static void Unzoom80Percent(GAFControlWindow* window, bool value) => window->Unzoom80Percent = value;

    public static void SetBackdropPosition(GAFControlWindow* window, int value) => window->BackdropPosition = value;

    public static void SetShadowMode(GAFControlWindow* window, int value) => window->ShadowMode = value;

    public static void SetEdgeHighlightComponentColorBlendPercent(GAFControlWindow* window, int value) => window->EdgeHighlightComponentColorBlendPercent = value;

    public static void SetClipPosition(GAFControlWindow* window, double value) => window->ClipPosition = value;

    public static void SetFitSpacing(GAFControlWindow* window, double value) => window->FitSpacing = value;

    public static void SetSharpEdgeCutoffAngle(GAFControlWindow* window, double value) => window->SharpEdgeCutoffAngle = value;
}
