using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using MachineBuilder.Models;
using Cnc.Math;

namespace GAFControl.Interop
{
	/// <summary>
	/// Represents an HWND host for <see cref="GAFControlWindow"/>, which represents a control
	/// used to display a 3D GAF representation of a machine model.
	/// </summary>
	public partial class GAFControlHwndHost
		: HwndHost
	{
		#region Dependency properties

		#region MachineModel property

		/// <summary>
		/// Identifies the <see cref="MachineModelProperty"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty MachineModelProperty = DependencyProperty.Register("MachineModel", typeof(MachineModel), typeof(GAFControlHwndHost), new UIPropertyMetadata(null, OnMachineModelChanged));

		/// <summary>
		/// Any MachineModel change, including a change to null, goes through
		/// SendMachineToPreviewWindow. A null model skips the manager update but still allows the
		/// first-load view step.
		/// </summary>
		private static void OnMachineModelChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			(obj as GAFControlHwndHost)?.SendMachineToPreviewWindow();
		}

		#endregion // MachineModel property

		#region CameraView property

		/// <summary>
		/// Identifies the <see cref="CameraViewProperty"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty CameraViewProperty = DependencyProperty.Register("CameraView", typeof(string), typeof(GAFControlHwndHost), new UIPropertyMetadata(null, OnCameraViewChanged));

		/// <summary>
		/// Forwards the named camera view to the window; a null name does nothing.
		/// </summary>
		private static unsafe void OnCameraViewChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			GAFControlHwndHost ctrl = obj as GAFControlHwndHost;
			if (ctrl != null && ctrl.m_PreviewWindow != null)
			{
				var newVal = e.NewValue as string;
				if (newVal != null)
					GAFNative.SetCameraView(ctrl.m_PreviewWindow, newVal);
			}
		}

		#endregion // CameraView property

		#region ZoomWindow property

		/// <summary>
		/// Identifies the <see cref="ZoomWindowProperty"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ZoomWindowProperty = DependencyProperty.Register("ZoomWindow", typeof(bool), typeof(GAFControlHwndHost), new UIPropertyMetadata(false, OnZoomWindowChanged));

		/// <summary>
		/// ZoomWindow works as a one-shot trigger rather than a state. Setting it to true calls the
		/// native flush once and then resets the property to false. Because of the reset, the next
		/// true is a real value change and fires this callback again. The reset re-enters this
		/// callback with false, which does nothing.
		/// </summary>
		private static unsafe void OnZoomWindowChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			GAFControlHwndHost ctrl = obj as GAFControlHwndHost;
			if (ctrl != null && ctrl.m_PreviewWindow != null)
			{
				if ((bool)e.NewValue)
				{
					// A true set before the preview window exists is handled here when
					// BuildWindowCore runs this callback, so it does not stay stuck at true.
					GAFNative.FlushControlWindow(ctrl.m_PreviewWindow);
					SetZoomWindow(obj, false);
				}
			}
		}

		#endregion // ZoomWindow property

		#region ZoomToFit property

		/// <summary>
		/// Identifies the <see cref="ZoomToFitProperty"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ZoomToFitProperty = DependencyProperty.Register("ZoomToFit", typeof(bool), typeof(GAFControlHwndHost), new UIPropertyMetadata(false, OnZoomToFitChanged));

		/// <summary>
		/// ZoomToFit is a one-shot trigger like ZoomWindow. A true value calls ZoomToFit(true,
		/// false) and resets the property, so the same binding can fire it again.
		/// </summary>
		private static unsafe void OnZoomToFitChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			GAFControlHwndHost ctrl = obj as GAFControlHwndHost;
			if (ctrl != null && ctrl.m_PreviewWindow != null)
			{
				if ((bool)e.NewValue)
				{
					// SendMachineToPreviewWindow makes the same call on first load, so zoom-to-fit
					// and the initial view setup go through one native path.
					GAFNative.ZoomToFit(ctrl.m_PreviewWindow, true, false);
					SetZoomToFit(obj, false);
				}
			}
		}

		#endregion // ZoomToFit property

		#region Unzoom80Percent property

		/// <summary>
		/// Identifies the <see cref="Unzoom80PercentProperty"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty Unzoom80PercentProperty = DependencyProperty.Register("Unzoom80Percent", typeof(bool), typeof(GAFControlHwndHost), new UIPropertyMetadata(false, OnUnzoom80PercentChanged));

		/// <summary>
		/// Unzoom80Percent is a one-shot trigger. A true value calls Unzoom80Percent(false) and
		/// then resets the property to false, so the next true raises a change again.
		/// </summary>
		private static unsafe void OnUnzoom80PercentChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			GAFControlHwndHost ctrl = obj as GAFControlHwndHost;
			if (ctrl != null && ctrl.m_PreviewWindow != null)
			{
				if ((bool)e.NewValue)
				{
					GAFNative.Unzoom80Percent(ctrl.m_PreviewWindow, false);
					SetUnzoom80Percent(ctrl, false);
				}
			}
		}

		#endregion // Unzoom80Percent property

		#region EdgeHighlighting property

		/// <summary>
		/// Identifies the <see cref="EdgeHighlightingProperty"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty EdgeHighlightingProperty = DependencyProperty.Register("EdgeHighlighting", typeof(bool), typeof(GAFControlHwndHost), new UIPropertyMetadata(true, OnEdgeHighlightingChanged));

		private static unsafe void OnEdgeHighlightingChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			GAFControlHwndHost ctrl = obj as GAFControlHwndHost;
			// WPF does not call this callback for the registered default value (true);
			// BuildWindowCore runs it once with the current value when the window is created.
			if (ctrl != null)
			{
				var p = ctrl.m_PreviewWindow;
				if (p != null)
					GAFNative.SetEdgeHighlighting(p, (bool)e.NewValue);
			}
		}

		#endregion // EdgeHighlighting property

		#region EdgeHighlightColor property

		/// <summary>
		/// Identifies the <see cref="EdgeHighlightColorProperty"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty EdgeHighlightColorProperty = DependencyProperty.Register("EdgeHighlightColor", typeof(Color), typeof(GAFControlHwndHost), new UIPropertyMetadata(Colors.Black, OnEdgeHighlightColorChanged));

		private static unsafe void OnEdgeHighlightColorChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			GAFControlHwndHost ctrl = obj as GAFControlHwndHost;
			if (ctrl != null)
			{
				var p = ctrl.m_PreviewWindow;
				var color = (Color)e.NewValue;
				if (p != null)
					GAFNative.SetEdgeColor(p, color.R, color.G, color.B);
			}
		}

		#endregion // EdgeHighlightColor property

		#region EdgeHighlightComponentColorBlendPercent property

		/// <summary>
		/// Identifies the <see cref="EdgeHighlightComponentColorBlendPercentProperty"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty EdgeHighlightComponentColorBlendPercentProperty = DependencyProperty.Register("EdgeHighlightComponentColorBlendPercent", typeof(int), typeof(GAFControlHwndHost), new UIPropertyMetadata(0, OnEdgeHighlightComponentColorBlendPercentChanged));

		private static unsafe void OnEdgeHighlightComponentColorBlendPercentChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			GAFControlHwndHost ctrl = obj as GAFControlHwndHost;
			if (ctrl != null)
			{
				var p = ctrl.m_PreviewWindow;
				if (p != null)
					GAFNative.SetEdgeHighlightComponentColorBlendPercent(p, (int)e.NewValue);
			}
		}

		#endregion // EdgeHighlightComponentColorBlendPercent property

		#region SmoothVertexNormals property

		/// <summary>
		/// Identifies the <see cref="SmoothVertexNormalsProperty"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty SmoothVertexNormalsProperty = DependencyProperty.Register("SmoothVertexNormals", typeof(bool), typeof(GAFControlHwndHost), new UIPropertyMetadata(true, OnSmoothVertexNormalsChanged));

		private static unsafe void OnSmoothVertexNormalsChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			GAFControlHwndHost ctrl = obj as GAFControlHwndHost;
			if (ctrl != null)
			{
				var p = ctrl.m_PreviewWindow;
				if (p != null)
					GAFNative.SetSmoothVertexNormals(p, (bool)e.NewValue);
			}
		}

		#endregion // SmoothVertexNormals property

		#region SharpEdgeCutoffAngle property

		/// <summary>
		/// Identifies the <see cref="SharpEdgeCutoffAngleProperty"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty SharpEdgeCutoffAngleProperty = DependencyProperty.Register("SharpEdgeCutoffAngle", typeof(double), typeof(GAFControlHwndHost), new UIPropertyMetadata(30.0d, OnSharpEdgeCutoffAngleChanged));

		private static unsafe void OnSharpEdgeCutoffAngleChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			GAFControlHwndHost ctrl = obj as GAFControlHwndHost;
			if (ctrl != null)
			{
				var p = ctrl.m_PreviewWindow;
				if (p != null)
					GAFNative.SetSharpEdgeCutoffAngle(p, (double)e.NewValue);
			}
		}

		#endregion // SharpEdgeCutoffAngle property

		#region FitSpacing property

		/// <summary>
		/// Identifies the <see cref="FitSpacingProperty"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty FitSpacingProperty = DependencyProperty.Register("FitSpacing", typeof(double), typeof(GAFControlHwndHost), new UIPropertyMetadata(30.0d, OnFitSpacingChanged));

		private static unsafe void OnFitSpacingChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			GAFControlHwndHost ctrl = obj as GAFControlHwndHost;
			if (ctrl != null)
			{
				var p = ctrl.m_PreviewWindow;
				if (p != null)
					GAFNative.SetFitSpacing(p, (double)e.NewValue);
			}
		}

		#endregion // FitSpacing property

		#region ShowFloor property

		/// <summary>
		/// Identifies the <see cref="ShowFloorProperty"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ShowFloorProperty = DependencyProperty.Register("ShowFloor", typeof(bool), typeof(GAFControlHwndHost), new UIPropertyMetadata(true, OnShowFloorChanged));

		private static unsafe void OnShowFloorChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			GAFControlHwndHost ctrl = obj as GAFControlHwndHost;
			if (ctrl != null)
			{
				var p = ctrl.m_PreviewWindow;
				if (p != null)
					GAFNative.SetShowFloor(p, (bool)e.NewValue);
			}
		}

		#endregion // ShowFloor property

		#region ShowMachineAxes property

		/// <summary>
		/// Identifies the <see cref="ShowMachineAxesProperty"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ShowMachineAxesProperty = DependencyProperty.Register("ShowMachineAxes", typeof(bool), typeof(GAFControlHwndHost), new UIPropertyMetadata(true, OnShowMachineAxesChanged));

		private static unsafe void OnShowMachineAxesChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			GAFControlHwndHost ctrl = obj as GAFControlHwndHost;
			if (ctrl != null)
			{
				var p = ctrl.m_PreviewWindow;
				if (p != null)
					GAFNative.SetShowMachineAxes(p, (bool)e.NewValue);
			}
		}

		#endregion // ShowMachineAxes property

		#region ClipMode property

		/// <summary>
		/// Identifies the <see cref="ClipModeProperty"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ClipModeProperty = DependencyProperty.Register("ClipMode", typeof(ClipPlaneMode), typeof(GAFControlHwndHost), new UIPropertyMetadata(ClipPlaneMode.Off, OnClipModeChanged));

		private static unsafe void OnClipModeChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			GAFControlHwndHost ctrl = obj as GAFControlHwndHost;
			if (ctrl != null)
			{
				var p = ctrl.m_PreviewWindow;
				if (p != null)
					GAFNative.SetClipMode(p, (ClipMode)(ClipPlaneMode)e.NewValue);
			}
		}

		#endregion // ClipMode property

		#region ClipPosition property

		/// <summary>
		/// Identifies the <see cref="ClipPositionProperty"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ClipPositionProperty = DependencyProperty.Register("ClipPosition", typeof(double), typeof(GAFControlHwndHost), new UIPropertyMetadata(30.0d, OnClipPositionChanged));

		private static unsafe void OnClipPositionChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			GAFControlHwndHost ctrl = obj as GAFControlHwndHost;
			if (ctrl != null)
			{
				var p = ctrl.m_PreviewWindow;
				if (p != null)
					GAFNative.SetClipPosition(p, (double)e.NewValue / 100.0d);
			}
		}

		#endregion // ClipPosition property

		#region QuarterMode property

		/// <summary>
		/// Identifies the <see cref="QuarterModeProperty"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty QuarterModeProperty = DependencyProperty.Register("QuarterMode", typeof(QuarterViewMode), typeof(GAFControlHwndHost), new UIPropertyMetadata(QuarterViewMode.Off, OnQuarterModeChanged));

		private static unsafe void OnQuarterModeChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			GAFControlHwndHost ctrl = obj as GAFControlHwndHost;
			if (ctrl != null)
			{
				var p = ctrl.m_PreviewWindow;
				if (p != null)
					GAFNative.SetQuarterMode(p, (int)(QuarterViewMode)e.NewValue);
			}
		}

		#endregion // QuarterMode property

		#region RequestGAFModelRebuild property

		/// <summary>
		/// Identifies the <see cref="RequestGAFModelRebuildProperty"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty RequestGAFModelRebuildProperty = DependencyProperty.Register("RequestGAFModelRebuild", typeof(bool), typeof(GAFControlHwndHost), new UIPropertyMetadata(false, OnRequestGAFModelRebuildChanged));

		/// <summary>
		/// RequestGAFModelRebuild is a one-shot trigger. A true value refreshes the native window
		/// and resets the property to false. Setting it to false from code never causes a rebuild,
		/// because false is ignored here.
		/// </summary>
		private static unsafe void OnRequestGAFModelRebuildChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			GAFControlHwndHost ctrl = obj as GAFControlHwndHost;
			if (ctrl != null && ctrl.m_PreviewWindow != null)
			{
				if ((bool)e.NewValue)
				{
					GAFNative.RefreshControlWindow(ctrl.m_PreviewWindow);
					SetRequestGAFModelRebuild(obj, false);
				}
			}
		}

		#endregion // RequestGAFModelRebuild property

		#region GAFCamera property

		/// <summary>
		/// Identifies the <see cref="GAFCameraProperty"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty GAFCameraProperty = DependencyProperty.Register("GAFCamera", typeof(GAFControlHwndHost), typeof(GAFControlHwndHost), new UIPropertyMetadata(null, OnSetGAFCamera));

		/// <summary>
		/// The host set as GAFCamera lends its camera: this window takes that host's window as its
		/// camera source. Null, or a host whose window does not exist yet, does nothing.
		/// </summary>
		private static unsafe void OnSetGAFCamera(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			GAFControlHwndHost ctrl = obj as GAFControlHwndHost;
			GAFControlHwndHost camera = e.NewValue as GAFControlHwndHost;
			if (ctrl != null && ctrl.m_PreviewWindow != null && camera != null && camera.m_PreviewWindow != null)
				GAFNative.SetCameraSource(ctrl.m_PreviewWindow, camera.m_PreviewWindow);
		}

		#endregion // GAFCamera property

		#region PersistViewState property

		/// <summary>
		/// Identifies the <see cref="PersistViewStateProperty"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty PersistViewStateProperty = DependencyProperty.Register("PersistViewState", typeof(bool), typeof(GAFControlHwndHost), new UIPropertyMetadata(false));

		#endregion // PersistViewState property

		#region PromptText property

		/// <summary>
		/// Identifies the <see cref="PromptTextProperty"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty PromptTextProperty = DependencyProperty.Register("PromptText", typeof(string), typeof(GAFControlHwndHost));

		#endregion // PromptText property

		#region OccludedGlow property

		/// <summary>
		/// Identifies the <see cref="OccludedGlowProperty"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty OccludedGlowProperty = DependencyProperty.Register("OccludedGlow", typeof(bool), typeof(GAFControlHwndHost), new UIPropertyMetadata(true, OnOccludedGlowChanged));

		private static unsafe void OnOccludedGlowChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			GAFControlHwndHost ctrl = obj as GAFControlHwndHost;
			if (ctrl != null && ctrl.m_PreviewWindow != null)
			{
				// Unlike the one-shot triggers, this is a state: both true and false are
				// forwarded.
				GAFNative.SetOccludedGlow(ctrl.m_PreviewWindow, (bool)e.NewValue);
			}
		}

		#endregion // OccludedGlow property

		#region SoftShadows property

		/// <summary>
		/// Identifies the <see cref="SoftShadowsProperty"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty SoftShadowsProperty = DependencyProperty.Register("SoftShadows", typeof(bool), typeof(GAFControlHwndHost), new UIPropertyMetadata(true, OnSoftShadowsChanged));

		private static unsafe void OnSoftShadowsChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			GAFControlHwndHost ctrl = obj as GAFControlHwndHost;
			if (ctrl != null && ctrl.m_PreviewWindow != null)
			{
				// Both true and false are forwarded each time the value changes.
				GAFNative.SetSoftShadows(ctrl.m_PreviewWindow, (bool)e.NewValue);
			}
		}

		#endregion // SoftShadows property

		#region ShadowMode property

		/// <summary>
		/// Identifies the <see cref="ShadowModeProperty"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ShadowModeProperty = DependencyProperty.Register("ShadowMode", typeof(ShadowMode), typeof(GAFControlHwndHost), new UIPropertyMetadata(ShadowMode.On, OnShadowModeChanged));

		private static unsafe void OnShadowModeChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			GAFControlHwndHost ctrl = obj as GAFControlHwndHost;
			if (ctrl != null && ctrl.m_PreviewWindow != null)
			{
				// The native call receives the mapped code, not the enum value itself.
				GAFNative.SetShadowMode(ctrl.m_PreviewWindow, ShadowModeToGAFValue((ShadowMode)e.NewValue));
			}
		}

		/// <summary>
		/// Maps ShadowMode to the integer code passed to SetShadowMode. Any value not listed maps
		/// to 1, the same code as On, which is also the property's default.
		/// </summary>
		private static int ShadowModeToGAFValue(ShadowMode mode)
		{
			switch (mode)
			{
				case ShadowMode.Off:
					return 0;
				case ShadowMode.On:
					return 1;
				case ShadowMode.Plane:
					return 2;
				case ShadowMode.PlaneGrid:
					return 3;
				case ShadowMode.Grid:
					return 4;
				default:
					return 1; // On is default
			}
		}

		#endregion // ShadowMode property

		#region BackdropPosition property

		/// <summary>
		/// Identifies the <see cref="BackdropPositionProperty"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty BackdropPositionProperty = DependencyProperty.Register("BackdropPosition", typeof(BackdropPosition), typeof(GAFControlHwndHost), new UIPropertyMetadata(BackdropPosition.Tile, OnBackdropPositionChanged));

		private static unsafe void OnBackdropPositionChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			GAFControlHwndHost ctrl = obj as GAFControlHwndHost;
			if (ctrl != null && ctrl.m_PreviewWindow != null)
			{
				// The native call receives the mapped code from BackdropPositionToGAFValue, not
				// the enum's underlying value.
				GAFNative.SetBackdropPosition(ctrl.m_PreviewWindow, BackdropPositionToGAFValue((BackdropPosition)e.NewValue));
			}
		}

		/// <summary>
		/// Maps BackdropPosition to the integer code passed to SetBackdropPosition. Codes start at 1,
		/// not 0. Any value not listed maps to 1, the code for Center. That is not the code for the
		/// property's default, Tile, which is 6.
		/// </summary>
		private static int BackdropPositionToGAFValue(BackdropPosition position)
		{
			switch (position)
			{
				case BackdropPosition.Center:
					return 1;
				case BackdropPosition.TopLeft:
					return 2;
				case BackdropPosition.BottomLeft:
					return 3;
				case BackdropPosition.TopRight:
					return 4;
				case BackdropPosition.BottomRight:
					return 5;
				case BackdropPosition.Tile:
					return 6;
				case BackdropPosition.None:
					return 7;
				default:
					return 1;
			}
		}

		#endregion // BackdropPosition property

		#region SpaceballRotationIsWrtWCS property

		/// <summary>
		/// Identifies the <see cref="SpaceballRotationIsWrtWCSProperty"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty SpaceballRotationIsWrtWCSProperty = DependencyProperty.Register("SpaceballRotationIsWrtWCS", typeof(bool), typeof(GAFControlHwndHost), new UIPropertyMetadata(false, OnSpaceballRotationIsWrtWCSChanged));

		private static unsafe void OnSpaceballRotationIsWrtWCSChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			GAFControlHwndHost ctrl = obj as GAFControlHwndHost;
			if (ctrl != null && ctrl.m_PreviewWindow != null)
			{
				// Both values are forwarded. False, the default, reaches the native side when
				// BuildWindowCore runs this callback.
				GAFNative.SetSpaceballRotationIsWrtWCS(ctrl.m_PreviewWindow, (bool)e.NewValue);
			}
		}

		#endregion // SpaceballRotationIsWrtWCS property

		#endregion // Dependency properties

		#region Dependency property accessors

		/// <summary>Identifies the <see cref="MachineModel" /> property.</summary>
		public static MachineModel GetMachineModel(DependencyObject obj)
		{
			// These static accessors work on any DependencyObject. The change callbacks only act
			// when that object is a GAFControlHwndHost.
			return (MachineModel)obj.GetValue(MachineModelProperty);
		}
		/// <summary>Identifies the <see cref="MachineModel" /> property.</summary>
		public static void SetMachineModel(DependencyObject obj, MachineModel value)
		{
			obj.SetValue(MachineModelProperty, value);
		}

		/// <summary>Identifies the <see cref="CameraView" /> property.</summary>
		public static string GetCameraView(DependencyObject obj)
		{
			return (string)obj.GetValue(CameraViewProperty);
		}
		/// <summary>Identifies the <see cref="CameraView" /> property.</summary>
		public static void SetCameraView(DependencyObject obj, string value)
		{
			obj.SetValue(CameraViewProperty, value);
		}

		/// <summary>Identifies the <see cref="ZoomWindow" /> property.</summary>
		public static bool GetZoomWindow(DependencyObject obj)
		{
			return (bool)obj.GetValue(ZoomWindowProperty);
		}
		/// <summary>Identifies the <see cref="ZoomWindow" /> property.</summary>
		public static void SetZoomWindow(DependencyObject obj, bool value)
		{
			obj.SetValue(ZoomWindowProperty, value);
		}

		/// <summary>Identifies the <see cref="ZoomToFit" /> property.</summary>
		public static bool GetZoomToFit(DependencyObject obj)
		{
			return (bool)obj.GetValue(ZoomToFitProperty);
		}
		/// <summary>Identifies the <see cref="ZoomToFit" /> property.</summary>
		public static void SetZoomToFit(DependencyObject obj, bool value)
		{
			obj.SetValue(ZoomToFitProperty, value);
		}

		/// <summary>Identifies the <see cref="Unzoom80Percent" /> property.</summary>
		public static bool GetUnzoom80Percent(DependencyObject obj)
		{
			return (bool)obj.GetValue(Unzoom80PercentProperty);
		}
		/// <summary>Identifies the <see cref="Unzoom80Percent" /> property.</summary>
		public static void SetUnzoom80Percent(DependencyObject obj, bool value)
		{
			obj.SetValue(Unzoom80PercentProperty, value);
		}

		/// <summary>Identifies the <see cref="EdgeHighlighting" /> property.</summary>
		public static bool GetEdgeHighlighting(DependencyObject obj)
		{
			return (bool)obj.GetValue(EdgeHighlightingProperty);
		}
		/// <summary>Identifies the <see cref="EdgeHighlighting" /> property.</summary>
		public static void SetEdgeHighlighting(DependencyObject obj, bool value)
		{
			obj.SetValue(EdgeHighlightingProperty, value);
		}

		/// <summary>Identifies the <see cref="EdgeHighlightColor" /> property.</summary>
		public static Color GetEdgeHighlightColor(DependencyObject obj)
		{
			return (Color)obj.GetValue(EdgeHighlightColorProperty);
		}
		/// <summary>Identifies the <see cref="EdgeHighlightColor" /> property.</summary>
		public static void SetEdgeHighlightColor(DependencyObject obj, Color value)
		{
			obj.SetValue(EdgeHighlightColorProperty, value);
		}

		/// <summary>Identifies the <see cref="EdgeHighlightComponentColorBlendPercent" /> property.</summary>
		public static int GetEdgeHighlightComponentColorBlendPercent(DependencyObject obj)
		{
			return (int)obj.GetValue(EdgeHighlightComponentColorBlendPercentProperty);
		}
		/// <summary>Identifies the <see cref="EdgeHighlightComponentColorBlendPercent" /> property.</summary>
		public static void SetEdgeHighlightComponentColorBlendPercent(DependencyObject obj, int value)
		{
			obj.SetValue(EdgeHighlightComponentColorBlendPercentProperty, value);
		}

		/// <summary>Identifies the <see cref="SmoothVertexNormals" /> property.</summary>
		public static bool GetSmoothVertexNormals(DependencyObject obj)
		{
			return (bool)obj.GetValue(SmoothVertexNormalsProperty);
		}
		/// <summary>Identifies the <see cref="SmoothVertexNormals" /> property.</summary>
		public static void SetSmoothVertexNormals(DependencyObject obj, bool value)
		{
			obj.SetValue(SmoothVertexNormalsProperty, value);
		}

		/// <summary>Identifies the <see cref="SharpEdgeCutoffAngle" /> property.</summary>
		public static double GetSharpEdgeCutoffAngle(DependencyObject obj)
		{
			return (double)obj.GetValue(SharpEdgeCutoffAngleProperty);
		}
		/// <summary>Identifies the <see cref="SharpEdgeCutoffAngle" /> property.</summary>
		public static void SetSharpEdgeCutoffAngle(DependencyObject obj, double value)
		{
			obj.SetValue(SharpEdgeCutoffAngleProperty, value);
		}

		/// <summary>Identifies the <see cref="FitSpacing" /> property.</summary>
		public static double GetFitSpacing(DependencyObject obj)
		{
			return (double)obj.GetValue(FitSpacingProperty);
		}
		/// <summary>Identifies the <see cref="FitSpacing" /> property.</summary>
		public static void SetFitSpacing(DependencyObject obj, double value)
		{
			obj.SetValue(FitSpacingProperty, value);
		}

		/// <summary>Identifies the <see cref="ShowFloor" /> property.</summary>
		public static bool GetShowFloor(DependencyObject obj)
		{
			return (bool)obj.GetValue(ShowFloorProperty);
		}
		/// <summary>Identifies the <see cref="ShowFloor" /> property.</summary>
		public static void SetShowFloor(DependencyObject obj, bool value)
		{
			obj.SetValue(ShowFloorProperty, value);
		}

		/// <summary>Identifies the <see cref="ShowMachineAxes" /> property.</summary>
		public static bool GetShowMachineAxes(DependencyObject obj)
		{
			return (bool)obj.GetValue(ShowMachineAxesProperty);
		}
		/// <summary>Identifies the <see cref="ShowMachineAxes" /> property.</summary>
		public static void SetShowMachineAxes(DependencyObject obj, bool value)
		{
			obj.SetValue(ShowMachineAxesProperty, value);
		}

		/// <summary>Identifies the <see cref="ClipMode" /> property.</summary>
		public static ClipPlaneMode GetClipMode(DependencyObject obj)
		{
			return (ClipPlaneMode)obj.GetValue(ClipModeProperty);
		}
		/// <summary>Identifies the <see cref="ClipMode" /> property.</summary>
		public static void SetClipMode(DependencyObject obj, ClipPlaneMode value)
		{
			obj.SetValue(ClipModeProperty, value);
		}

		/// <summary>Identifies the <see cref="ClipPosition" /> property.</summary>
		public static double GetClipPosition(DependencyObject obj)
		{
			return (double)obj.GetValue(ClipPositionProperty);
		}
		/// <summary>Identifies the <see cref="ClipPosition" /> property.</summary>
		public static void SetClipPosition(DependencyObject obj, double value)
		{
			obj.SetValue(ClipPositionProperty, value);
		}

		/// <summary>Identifies the <see cref="QuarterMode" /> property.</summary>
		public static QuarterViewMode GetQuarterMode(DependencyObject obj)
		{
			return (QuarterViewMode)obj.GetValue(QuarterModeProperty);
		}
		/// <summary>Identifies the <see cref="QuarterMode" /> property.</summary>
		public static void SetQuarterMode(DependencyObject obj, QuarterViewMode value)
		{
			obj.SetValue(QuarterModeProperty, value);
		}

		/// <summary>Identifies the <see cref="RequestGAFModelRebuild" /> property.</summary>
		public static bool GetRequestGAFModelRebuild(DependencyObject obj)
		{
			return (bool)obj.GetValue(RequestGAFModelRebuildProperty);
		}
		/// <summary>Identifies the <see cref="RequestGAFModelRebuild" /> property.</summary>
		public static void SetRequestGAFModelRebuild(DependencyObject obj, bool value)
		{
			obj.SetValue(RequestGAFModelRebuildProperty, value);
		}

		/// <summary>Identifies the <see cref="GAFCamera" /> property.</summary>
		public static GAFControlHwndHost GetGAFCamera(DependencyObject obj)
		{
			return (GAFControlHwndHost)obj.GetValue(GAFCameraProperty);
		}
		/// <summary>Identifies the <see cref="GAFCamera" /> property.</summary>
		public static void SetGAFCamera(DependencyObject obj, GAFControlHwndHost value)
		{
			obj.SetValue(GAFCameraProperty, value);
		}

		/// <summary>Identifies the <see cref="OccludedGlow" /> property.</summary>
		public static bool GetOccludedGlow(DependencyObject obj)
		{
			return (bool)obj.GetValue(OccludedGlowProperty);
		}
		/// <summary>Identifies the <see cref="OccludedGlow" /> property.</summary>
		public static void SetOccludedGlow(DependencyObject obj, bool value)
		{
			obj.SetValue(OccludedGlowProperty, value);
		}

		/// <summary>Identifies the <see cref="SoftShadows" /> property.</summary>
		public static bool GetSoftShadows(DependencyObject obj)
		{
			return (bool)obj.GetValue(SoftShadowsProperty);
		}
		/// <summary>Identifies the <see cref="SoftShadows" /> property.</summary>
		public static void SetSoftShadows(DependencyObject obj, bool value)
		{
			obj.SetValue(SoftShadowsProperty, value);
		}

		/// <summary>Identifies the <see cref="ShadowMode" /> property.</summary>
		public static ShadowMode GetShadowMode(DependencyObject obj)
		{
			return (ShadowMode)obj.GetValue(ShadowModeProperty);
		}
		/// <summary>Identifies the <see cref="ShadowMode" /> property.</summary>
		public static void SetShadowMode(DependencyObject obj, ShadowMode value)
		{
			obj.SetValue(ShadowModeProperty, value);
		}

		/// <summary>Identifies the <see cref="BackdropPosition" /> property.</summary>
		public static BackdropPosition GetBackdropPosition(DependencyObject obj)
		{
			return (BackdropPosition)obj.GetValue(BackdropPositionProperty);
		}
		/// <summary>Identifies the <see cref="BackdropPosition" /> property.</summary>
		public static void SetBackdropPosition(DependencyObject obj, BackdropPosition value)
		{
			obj.SetValue(BackdropPositionProperty, value);
		}

		/// <summary>Identifies the <see cref="SpaceballRotationIsWrtWCS" /> property.</summary>
		public static bool GetSpaceballRotationIsWrtWCS(DependencyObject obj)
		{
			return (bool)obj.GetValue(SpaceballRotationIsWrtWCSProperty);
		}
		/// <summary>Identifies the <see cref="SpaceballRotationIsWrtWCS" /> property.</summary>
		public static void SetSpaceballRotationIsWrtWCS(DependencyObject obj, bool value)
		{
			obj.SetValue(SpaceballRotationIsWrtWCSProperty, value);
		}

		/// <summary>
		/// Gets or sets a value that determines whether the camera view is maintained when the machine is reloaded.
		/// </summary>
		public bool PersistViewState
		{
			// PersistViewState has no change callback. It is read only when a machine model is
			// sent, so changing it has no effect until the next model load.
			get { return (bool)GetValue(PersistViewStateProperty); }
			set { SetValue(PersistViewStateProperty, value); }
		}

		/// <summary>
		/// Gets or sets information about the type of prompt that should be displayed to the user.
		/// </summary>
		public string PromptText
		{
			// PromptText is registered without metadata, so its default is null and it has no
			// change callback.
			get { return (string)GetValue(PromptTextProperty); }
			set { SetValue(PromptTextProperty, value); }
		}

		#endregion // Dependency property accessors

		/// <summary>
		/// This is a raw pointer into native memory and is null until the preview window exists.
		/// Every change callback checks it; BuildWindowCore hands the new window the values that
		/// were set before it existed.
		/// </summary>
		private unsafe GAFControlWindow* m_PreviewWindow;
		/// <summary>
		/// This is a native pointer. Its null state together with m_pInitialBoundingRect is what
		/// the first-load check in SendMachineToPreviewWindow tests.
		/// </summary>
		private unsafe Cnc.Math.Transform.TransformBlock* m_pInitialViewMatrix;
		private unsafe MeltaTor.MtBoundingRect* m_pInitialBoundingRect;
		private static int zero = 0;
		private MachineGAFManager m_MachineGAFManager;
		/// <summary>
		/// The properties whose change callbacks BuildWindowCore runs once with their current
		/// values; MachineModel is sent after them.
		/// </summary>
		private static readonly DependencyProperty[] windowProperties =
		{
			CameraViewProperty, ZoomWindowProperty, ZoomToFitProperty, Unzoom80PercentProperty,
			EdgeHighlightingProperty, EdgeHighlightColorProperty, EdgeHighlightComponentColorBlendPercentProperty,
			SmoothVertexNormalsProperty, SharpEdgeCutoffAngleProperty, FitSpacingProperty, ShowFloorProperty,
			ShowMachineAxesProperty, ClipModeProperty, ClipPositionProperty, QuarterModeProperty,
			RequestGAFModelRebuildProperty, GAFCameraProperty, OccludedGlowProperty, SoftShadowsProperty,
			ShadowModeProperty, BackdropPositionProperty, SpaceballRotationIsWrtWCSProperty
		};

		#region Miscellaneous implementation variables

		private Dictionary<int, string> messageMap;

		#endregion // Miscellaneous implementation variables

		/// <summary>
		/// This forwards the flag to SetWindowRedraw. It does nothing while the preview window has
		/// not been created.
		/// </summary>
		public unsafe void SetEditMode(bool abs)
		{
			var p = m_PreviewWindow;
			if (p != null)
				GAFNative.SetWindowRedraw(p, abs);
			// This keeps this instance reachable until the native call has returned. Without it,
			// the object could become unreachable while the raw pointer is still in use.
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Pushes the current MachineModel into the GAF manager. It does nothing with the model
		/// when either the model or the manager is null. The first-load view step below still runs
		/// in that case.
		/// </summary>
		private unsafe void SendMachineToPreviewWindow()
		{
			MachineModel machineModel = GetMachineModel(this);
			if (machineModel != null && m_MachineGAFManager != null)
			{
				// Clear existing toolpaths first to avoid duplicates
				var toolpaths = new System.Collections.ObjectModel.Collection<Toolpath>();
				// Only the incoming model's components are searched, recursively through
				// containers. The dispose below depends on whether the new model holds any
				// Toolpath, not on what the window showed before.
				Container.FlattenFind<Toolpath>(machineModel.Components, toolpaths);
				if (toolpaths.Count > 0)
				{
					// This runs before the manager receives the new model, so the native window is
					// disposed first and the model is set second. With zero toolpaths found, the
					// window is left as it is.
					GAFNative.DisposeControlWindow(m_PreviewWindow);
				}

				m_MachineGAFManager.MachineModel = machineModel;
				// Clearing the rebuild flag after the model is assigned drops any pending true
				// request. Setting false never triggers a refresh, so this causes no extra
				// rebuild.
				SetRequestGAFModelRebuild(this, false);
			}
			
			// Apply viewing parameters on first load
			if (m_PreviewWindow!= null && m_pInitialBoundingRect == null && !PersistViewState)
			{
				// This runs only when the preview window exists, no initial bounding rect has been
				// captured, and PersistViewState is false. It makes the same call as ZoomToFit.
				// With PersistViewState true, the camera is left as it was when the model is
				// reloaded.
				GAFNative.ZoomToFit(m_PreviewWindow, true, false);
			}
			// This keeps the host alive across the native calls above, for the same reason as in
			// SetEditMode.
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Creates the GAF window on the parent and its machine manager, hands the window every
		/// property's current value through that property's change callback, then sends the
		/// machine model.
		/// </summary>
		protected override unsafe HandleRef BuildWindowCore(HandleRef hwndParent)
		{
			m_PreviewWindow = GAFNative.CreateControlWindow(hwndParent.Handle);
			m_MachineGAFManager = new MachineGAFManager(m_PreviewWindow);
			foreach (var property in windowProperties)
			{
				var value = GetValue(property);
				property.GetMetadata(this).PropertyChangedCallback(this, new DependencyPropertyChangedEventArgs(property, value, value));
			}
			SendMachineToPreviewWindow();
			return new HandleRef(this, m_PreviewWindow->Hwnd);
		}

		/// <summary>
		/// Releases the GAF window when WPF destroys the hosted window.
		/// </summary>
		protected override void DestroyWindowCore(HandleRef hwnd)
		{
			ClearPreviewWin();
		}

		/// <summary>
		/// Drops the machine manager and releases the native window once; a second call does
		/// nothing, and the change callbacks are no-ops again.
		/// </summary>
		private unsafe void ClearPreviewWin()
		{
			m_MachineGAFManager = null;
			var p = m_PreviewWindow;
			if (p != null)
			{
				m_PreviewWindow = null;
				GAFNative.DestroyControlWindow(p);
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// This attribute lets process-corrupted-state exceptions raised by native code during
		/// cleanup reach this method's handlers instead of bypassing them. The finally block makes
		/// base.Dispose(true) run even if ClearPreviewWin throws.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					// Native preview resources are released only on the disposing path. The
					// finalizer path goes straight to the base class.
					ClearPreviewWin();
				}

				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				base.Dispose(false);
			}
		}

	}
}
