// Stand-in for the engine's document views (editor, thumbnail and show views): a plain child window for the view host (the show's hands its keys and clicks to the frame's show), zoom and scroll state kept in memory, the pages taken from the frame's document.
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Media;

namespace HslAppModule
{
  public partial class HslViewProxy
  {
    private int m_ViewStyle;
    private IntPtr m_Window;
    private double m_Zoom = 1.0;
    private int m_ZoomMode;
    private Point m_Offset;
    private readonly int[] m_ScrollPos = new int[2];

    public HslViewProxy()
    {
    }

    /// <summary>A thumbnail view over the document of marker, calling back site (and told of the frame's slide edits).</summary>
    public HslViewProxy(HslMarker marker, int viewStyle, IHslViewSiteCli site)
    {
      Frame = marker != null ? marker.Frame : null;
      m_ViewStyle = viewStyle;
      Site = site;
      if (Frame != null)
        Frame.Views.Add(this);
    }

    /// <summary>An editing view of the frame's document (the frame's view of that style, HslFrameProxy.EditViews).</summary>
    public HslViewProxy(HslFrameProxy frame, int viewStyle)
    {
      Frame = frame;
      m_ViewStyle = viewStyle;
      if (Frame != null)
        Frame.EditViews[viewStyle] = this;
    }

    public HslFrameProxy Frame { get; private set; }
    public IHslViewSiteCli Site { get; private set; }

    /// <summary>Makes the view's window as a child of hParent; the stand-in's view is an empty static window.</summary>
    public IntPtr InitNativeView(int viewStyle, IntPtr hParent)
    {
      m_ViewStyle = viewStyle;
      if (m_Window == IntPtr.Zero)
        m_Window = CreateWindowEx(0, "STATIC", null, WS_CHILD | WS_VISIBLE, 0, 0, 0, 0, hParent, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
      return m_Window;
    }

    /// <summary>The show's view: the view's window, which takes the focus and hands the keys and clicks it gets to its frame's show (HslFrameProxy.OnShowViewMessage), as the engine's show view does.</summary>
    internal IntPtr InitShowView(IntPtr hParent)
    {
      m_ShowWindow = new ShowWindow(Frame, InitNativeView(0, hParent));
      SetFocus(m_Window);
      return m_Window;
    }

    private ShowWindow m_ShowWindow;

    /// <summary>The show view's window procedure: the window takes clicks (a static one would let them through) and the focus on a click, and its frame's show takes the messages it handles.</summary>
    private sealed class ShowWindow : System.Windows.Forms.NativeWindow
    {
      private readonly HslFrameProxy m_Frame;

      public ShowWindow(HslFrameProxy frame, IntPtr window) { m_Frame = frame; AssignHandle(window); }

      protected override void WndProc(ref System.Windows.Forms.Message m)
      {
        if (m.Msg == WM_NCHITTEST)
        {
          m.Result = (IntPtr)HTCLIENT;
          return;
        }
        if (m.Msg == WM_LBUTTONDOWN || m.Msg == WM_RBUTTONDOWN)
          SetFocus(Handle);
        if (!m_Frame.OnShowViewMessage(m.Msg, m.WParam, m.LParam))
          base.WndProc(ref m);
      }
    }

    public void Destroy()
    {
      if (Frame != null)
        Frame.Views.Remove(this);
      HslViewProxy edited;
      if (Frame != null && Frame.EditViews.TryGetValue(m_ViewStyle, out edited) && edited == this)
        Frame.EditViews.Remove(m_ViewStyle);
      if (m_Window != IntPtr.Zero)
      {
        DestroyWindow(m_Window);
        m_Window = IntPtr.Zero;
      }
    }

    public void SetRulerUpdate(IHslRulerUpdateCli rulerUpdate) { StandInState.Set(this, "RulerUpdate", rulerUpdate); }

    /// <summary>Zoom as a factor (1 = 100 %), the frame's for this view's style (the zoom dialog sets it), and the zoom mode (0 fixed, 1 fit to the window, as View > Fit leaves it).</summary>
    public double GetZoom() { return Frame != null ? Frame.GetViewZoom(m_ViewStyle) / 100.0 : m_Zoom; }
    public int GetZoomMode() { return Frame != null && Frame.IsFitZoom(m_ViewStyle) ? 1 : m_ZoomMode; }
    public void SetZoom(double zoom, int zoomMode) { m_Zoom = zoom > 0 ? zoom : 1.0; m_ZoomMode = zoomMode; if (Frame != null) Frame.SetViewZoom(m_ViewStyle, (int)Math.Round(m_Zoom * 100)); }

    /// <summary>The zoom at which a slide of the document fits a window of nativeSize pixels.</summary>
    public double GetZoomFit(Size nativeSize)
    {
      Size page = PageSizeInPixels();
      if (page.Width <= 0 || page.Height <= 0 || nativeSize.Width <= 0 || nativeSize.Height <= 0)
        return GetZoom();
      return Math.Min(nativeSize.Width / page.Width, nativeSize.Height / page.Height);
    }

    public Point GetOffset() { return m_Offset; }

    /// <summary>Where the slide's top-left corner lies when shown at zoom in a window of nativeSize (centred), in unzoomed pixels.</summary>
    public Point GetOffset(Size nativeSize, double zoom)
    {
      Size page = PageSizeInPixels();
      if (zoom <= 0)
        return m_Offset;
      return new Point(Math.Max(0, (nativeSize.Width / zoom - page.Width) / 2), Math.Max(0, (nativeSize.Height / zoom - page.Height) / 2));
    }

    /// <summary>Both scroll bars are supported by the editing views.</summary>
    public bool IsSupportScroll(int bar) { return bar == 0 || bar == 1; }

    /// <summary>Keeps the scroll position of bar (0 horizontal, 1 vertical) for the Win32 scroll command.</summary>
    public void OnScroll(int bar, int command, int pos)
    {
      if (bar < 0 || bar > 1)
        return;
      if (command == 4 || command == 5)
        m_ScrollPos[bar] = pos;
      else if (command == 0)
        m_ScrollPos[bar] = Math.Max(0, m_ScrollPos[bar] - 1);
      else if (command == 1)
        m_ScrollPos[bar]++;
      if (bar == 0)
        m_Offset.X = m_ScrollPos[0];
      else
        m_Offset.Y = m_ScrollPos[1];
    }

    public int GetScrollPos(int bar) { return (bar == 0 || bar == 1) ? m_ScrollPos[bar] : 0; }

    public void InvalidateView() { }
    public void ChangedSkin() { }
    public void OnChangeLayout() { }
    public void DestroyMediaController() { }
    public void OnResizingStarted() { }
    public void OnResizingCompleted() { }
    /// <summary>The window's new size (in pixels); a view zoomed to fit is fitted to it.</summary>
    public void OnChangingSize(Size nativeSize)
    {
      StandInState.Set(this, "NativeSize", nativeSize);
      if (Frame != null && Frame.IsFitZoom(m_ViewStyle) && nativeSize.Width > 0 && nativeSize.Height > 0)
        Frame.SetFitZoom(m_ViewStyle, GetZoomFit(nativeSize));
    }

    /// <summary>The size of the view's window in pixels, or the size last reported (OnChangingSize) for a view without one.</summary>
    internal Size GetNativeSize()
    {
      RECT rect;
      if (m_Window != IntPtr.Zero && GetClientRect(m_Window, out rect))
        return new Size(rect.Right - rect.Left, rect.Bottom - rect.Top);
      return StandInState.Get<Size>(this, "NativeSize");
    }

    /// <summary>No embedded object is active in the stand-in's views.</summary>
    public bool CloseActiveObject() { return false; }

    /// <summary>The stand-in renders nothing, so there is no snapshot of the view.</summary>
    public ImageSource GetWindowImage(Thickness margin) { return null; }

    /// <summary>A slide of the frame's document (a 4:3 slide, 10 x 7.5 inch, without one) at 96 pixels an inch.</summary>
    private Size PageSizeInPixels()
    {
      float width = 720f, height = 540f;
      if (Frame != null)
        Frame.GetSlideSize(ref width, ref height);
      return new Size(width * 96 / 72, height * 96 / 72);
    }

    private const int WS_CHILD = 0x40000000;
    private const int WS_VISIBLE = 0x10000000;
    private const int WM_NCHITTEST = 0x0084;
    private const int HTCLIENT = 1;
    private const int WM_LBUTTONDOWN = 0x0201;
    private const int WM_RBUTTONDOWN = 0x0204;

    [DllImport("user32.dll")]
    private static extern IntPtr SetFocus(IntPtr hwnd);

    [DllImport("user32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
    private static extern IntPtr CreateWindowEx(int exStyle, string className, string windowName, int style, int x, int y, int width, int height, IntPtr parent, IntPtr menu, IntPtr instance, IntPtr param);

    [DllImport("user32.dll")]
    [return: MarshalAs(UnmanagedType.Bool)]
    private static extern bool DestroyWindow(IntPtr hwnd);

    [StructLayout(LayoutKind.Sequential)]
    private struct RECT
    {
      public int Left, Top, Right, Bottom;
    }

    [DllImport("user32.dll")]
    [return: MarshalAs(UnmanagedType.Bool)]
    private static extern bool GetClientRect(IntPtr hwnd, out RECT rect);
  }
}
