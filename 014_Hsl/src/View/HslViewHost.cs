/*
 * Wraps an engine view in a WPF HwndHost. The constructor creates the view proxy, WPF later calls
 * BuildWindowCore so the proxy creates the native child window, and DestroyWindowCore or Dispose
 * tear both down. The handle is zero until the window exists, and the proxy is null after
 * teardown, so every public wrapper checks these and returns a neutral value instead. WndProc
 * watches the hosted window's messages to keep the focus and mouse-inside flags current and raise
 * the matching events, then passes each message on.
 */
using HslAppModule;
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using Hsl.Layout;
using Talretec.Controls.Native;

namespace Hsl.View
{
  /// <summary>
  /// Hosts a document view of the engine (the slide, notes or master editing view) as a child
  /// window inside WPF. All view calls go to ViewProxy, which is null once the view is destroyed;
  /// the mouse and focus messages of the native window are passed on as events.
  /// </summary>
  public sealed class HslViewHost : HwndHost
  {
    public delegate void MouseHoverEventHandler(object sender);
    public delegate void NativeViewChangedFocusHandler(object sender);

    public event MouseHoverEventHandler NativeViewMouseHover;
    public event MouseHoverEventHandler NativeViewMouseLeave;
    public event NativeViewChangedFocusHandler NativeViewSetFocus;

    private IntPtr m_HslViewHandle = IntPtr.Zero;
    private bool disposed;

    /// <summary>
    /// Only the proxy is made here; no native window exists until WPF calls BuildWindowCore.
    /// </summary>
    public HslViewHost(HslFrameProxy frame, int viewStyle)
    {
      ViewStyle = viewStyle;
      ViewProxy = new HslViewProxy(frame, viewStyle);
    }

    public HslViewProxy ViewProxy { get; private set; }

    public int ViewStyle { get; private set; }

    /// <summary>The native view window, zero until WPF has built it.</summary>
    public IntPtr HslViewHandle
    {
      get { return m_HslViewHandle; }
    }

    /// <summary>
    /// Hides UIElement.IsFocused and reflects the native window's Win32 focus, driven by
    /// WM_SETFOCUS and WM_KILLFOCUS, not WPF keyboard focus.
    /// </summary>
    public new bool IsFocused { get; private set; }

    public bool IsMouseInside { get; private set; }

    public void SetViewScroll(IHslViewScrollSiteCli viewScroll)
    {
      if (ViewProxy != null)
        ViewProxy.SetViewScroll(viewScroll);
    }

    public void SetRulerUpdate(IHslRulerUpdateCli rulerUpdate)
    {
      if (ViewProxy != null)
        ViewProxy.SetRulerUpdate(rulerUpdate);
    }

    /// <summary>
    /// Hides UIElement.Focus. Gives the native window Win32 focus when it exists, then tells the
    /// engine view; each step is skipped once its target is gone.
    /// </summary>
    public new void Focus()
    {
      if (m_HslViewHandle != IntPtr.Zero)
        SetFocus(m_HslViewHandle);
      if (ViewProxy != null)
        ViewProxy.SetFocus();
    }

    /// <summary>Falls back to 100 % (1.0) when the view is gone.</summary>
    public double GetZoom() { return ViewProxy != null ? ViewProxy.GetZoom() : 1.0; }
    /// <summary>
    /// Neutral fallbacks when the view is gone: zoom mode 0, fit zoom 1.0 and the origin as offset.
    /// </summary>
    public int GetZoomMode() { return ViewProxy != null ? ViewProxy.GetZoomMode() : 0; }
    public double GetZoomFit(Size nativeSize) { return ViewProxy != null ? ViewProxy.GetZoomFit(nativeSize) : 1.0; }
    public Point GetOffset() { return ViewProxy != null ? ViewProxy.GetOffset() : new Point(); }
    public Point GetOffset(Size nativeSize, double zoom) { return ViewProxy != null ? ViewProxy.GetOffset(nativeSize, zoom) : new Point(); }

    public bool IsSupportScroll(int bar) { return ViewProxy != null && ViewProxy.IsSupportScroll(bar); }

    public void OnScroll(int bar, int commandType, int pos)
    {
      if (ViewProxy != null)
        ViewProxy.OnScroll(bar, commandType, pos);
    }

    public void OnChangeLayout() { if (ViewProxy != null) ViewProxy.OnChangeLayout(); }
    public void DestroyMediaController() { if (ViewProxy != null) ViewProxy.DestroyMediaController(); }
    public void ChangedSkin() { if (ViewProxy != null) ViewProxy.ChangedSkin(); }
    public void OnResizingStarted() { if (ViewProxy != null) ViewProxy.OnResizingStarted(); }
    public void OnResizingCompleted() { if (ViewProxy != null) ViewProxy.OnResizingCompleted(); }
    public void OnChangingSize(Size nativeSize) { if (ViewProxy != null) ViewProxy.OnChangingSize(nativeSize); }
    public bool CloseActiveObject() { return ViewProxy != null && ViewProxy.CloseActiveObject(); }
    public void Serialize(bool isSave) { if (ViewProxy != null) ViewProxy.Serialize(isSave); }

    /// <summary>Repaints the native window (and has the engine redraw the view).</summary>
    public void InvalidateView()
    {
      if (ViewProxy != null)
        ViewProxy.InvalidateView();
      if (m_HslViewHandle != IntPtr.Zero)
        NativeMethods.InvalidateRect(m_HslViewHandle, IntPtr.Zero, false);
    }

    /// <summary>A snapshot of the view without margin, shown while the window is resized; null when there is none.</summary>
    public ImageSource GetWindowImage(Thickness margin)
    {
      return ViewProxy != null ? ViewProxy.GetWindowImage(margin) : null;
    }

    /// <summary>
    /// The proxy creates the native view as a child of hwndParent, and the handle is kept for focus
    /// and invalidation. ViewProxy is not checked here, so this relies on the proxy still existing,
    /// that is, on DestroyView not having run yet.
    /// </summary>
    protected override HandleRef BuildWindowCore(HandleRef hwndParent)
    {
      m_HslViewHandle = ViewProxy.InitNativeView(ViewStyle, hwndParent.Handle);
      return new HandleRef(this, m_HslViewHandle);
    }

    protected override void DestroyWindowCore(HandleRef hwnd)
    {
      DestroyView();
    }

    private const int WM_SETFOCUS = 0x0007;
    private const int WM_KILLFOCUS = 0x0008;
    private const int WM_MOUSEMOVE = 0x0200;
    private const int WM_MOUSELEAVE = 0x02A3;

    /// <summary>The first mouse move over the view counts as hover, WM_MOUSELEAVE as leaving it.</summary>
    protected override IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
    {
      switch (msg)
      {
        case WM_SETFOCUS:
          IsFocused = true;
          if (NativeViewSetFocus != null)
            NativeViewSetFocus(this);
          break;
        case WM_KILLFOCUS:
          IsFocused = false;
          break;
        case WM_MOUSEMOVE:
          // The flag makes this block run once per entry. TrackMouseEvent with TME_LEAVE asks
          // Windows for a single WM_MOUSELEAVE, after which tracking ends and the next move
          // re-arms it. For example, move, move, leave, move raises hover, leave, hover.
          if (!IsMouseInside)
          {
            IsMouseInside = true;
            TRACKMOUSEEVENT track = new TRACKMOUSEEVENT { cbSize = Marshal.SizeOf(typeof(TRACKMOUSEEVENT)), dwFlags = TME_LEAVE, hwndTrack = hwnd };
            TrackMouseEvent(ref track);
            if (NativeViewMouseHover != null)
              NativeViewMouseHover(this);
          }
          break;
        case WM_MOUSELEAVE:
          IsMouseInside = false;
          if (NativeViewMouseLeave != null)
            NativeViewMouseLeave(this);
          break;
      }
      // handled is never set, so every message, including those handled above, still reaches the
      // default processing.
      return base.WndProc(hwnd, msg, wParam, lParam, ref handled);
    }

    /// <summary>
    /// Destroy runs before Dispose. Clearing ViewProxy turns every guarded wrapper into a no-op,
    /// and a second call only zeroes the handle again.
    /// </summary>
    private void DestroyView()
    {
      if (ViewProxy != null)
      {
        ViewProxy.Destroy();
        ViewProxy.Dispose();
        ViewProxy = null;
      }
      m_HslViewHandle = IntPtr.Zero;
    }

    protected override void Dispose(bool disposing)
    {
      if (!disposed)
      {
        // Only the disposing path touches the proxy; the disposed flag makes repeated Dispose
        // calls do nothing.
        if (disposing)
          DestroyView();
        base.Dispose(disposing);
        disposed = true;
      }
    }

    private const int TME_LEAVE = 0x00000002;

    /// <summary>
    /// Sequential layout keeps the fields in Win32 order. cbSize must be set to the struct's
    /// marshalled size, and dwHoverTime stays 0 because only TME_LEAVE is requested.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    private struct TRACKMOUSEEVENT
    {
      public int cbSize;
      public int dwFlags;
      public IntPtr hwndTrack;
      public int dwHoverTime;
    }

    [DllImport("user32.dll")]
    [return: MarshalAs(UnmanagedType.Bool)]
    private static extern bool TrackMouseEvent(ref TRACKMOUSEEVENT eventTrack);

    [DllImport("user32.dll")]
    private static extern IntPtr SetFocus(IntPtr hwnd);
  }
}
