// Stand-in for the HslAppModule engine's presenter-view functions: the views of a presenter and the native window each is shown in.
using System;
using System.Runtime.InteropServices;
using HslAppModule;
using Show;

public static unsafe partial class Module1
{
  /// <summary>The native site through which the engine calls a managed scroll view back.</summary>
  public static HslViewScrollSiteProxy* CreateViewScrollSite(IHslViewScrollSiteCli site)
  {
    HslViewScrollSiteProxy* proxy = New<HslViewScrollSiteProxy>();
    if (null != site) proxy->Site = GCHandle.ToIntPtr(GCHandle.Alloc(site));
    return proxy;
  }

  /// <summary>
  /// Makes the presenter's view of the given style (0 the slide view, otherwise the note view)
  /// and its window, a plain child window of the parent: the engine's renderer is not rebuilt.
  /// </summary>
  public static HWND__* CreatePresenterView(CHslFramePresentator* presenter, int viewStyle, HWND__* parent, int x, int y)
  {
    if (null == presenter->MainView) presenter->MainView = New<CHslPresentatorMainView>();
    if (null == presenter->NoteView)
    {
      presenter->NoteView = New<CHslNewPresentatorNoteView>();
      presenter->NoteView->Zoom = 100;
      presenter->NoteView->ScrollBars = 2;
    }
    if (null == parent) return null;
    return (HWND__*) CreateWindowEx(0, "STATIC", null, WS_CHILD | WS_VISIBLE, x, y, 0, 0, (IntPtr) parent, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
  }

  /// <summary>Takes down the view of the given style and its window.</summary>
  public static void DestroyPresenterView(CHslFramePresentator* presenter, int viewStyle, HWND__* window)
  {
    if (null != window) DestroyWindow((IntPtr) window);
    if (0 == viewStyle)
    {
      delete(presenter->MainView, (uint) sizeof(CHslPresentatorMainView));
      presenter->MainView = null;
    }
    else
    {
      delete(presenter->NoteView, (uint) sizeof(CHslNewPresentatorNoteView));
      presenter->NoteView = null;
    }
  }

  public static void SetViewFocus(HWND__* window)
  {
    if (null != window) SetFocus((IntPtr) window);
  }

  private const int WS_CHILD = 0x40000000;
  private const int WS_VISIBLE = 0x10000000;

  [DllImport("user32.dll", CharSet = CharSet.Unicode)]
  private static extern IntPtr CreateWindowEx(int exStyle, string className, string windowName, int style, int x, int y, int width, int height, IntPtr parent, IntPtr menu, IntPtr instance, IntPtr param);

  [DllImport("user32.dll")]
  private static extern bool DestroyWindow(IntPtr hWnd);

  [DllImport("user32.dll")]
  private static extern IntPtr SetFocus(IntPtr hWnd);
}
