using Show;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System;

namespace HslAppModule
{
  /// <summary>
  /// Wrapper class CHslPresentatorMainView, CHslNewPresentatorNoteView
  /// </summary>
  public class HslPresenterViewProxy : IDisposable
  {
    /// <summary>
    /// The views are not made here: InitNativeView asks the presenter for the view of this style
    /// and its window. The scroll site is the native face of the managed scroll view.
    /// </summary>
    public unsafe HslPresenterViewProxy(HslPresenterProxy presenter, int viewStyle, IHslViewScrollSiteCli viewScrollSite)
    {
      m_Presenter = presenter;
      m_ViewStyle = viewStyle;
      m_NativeViewScrollSite = Module1.CreateViewScrollSite(viewScrollSite);
    }
    /// <summary>
    /// Makes the native view of the given style as a child of the parent window and returns its
    /// window; without a presenter there is no view and the handle is zero.
    /// </summary>
    public unsafe IntPtr InitNativeView(int viewStyle, IntPtr hParent, int x, int y)
    {
      CHslFramePresentator* model = GetNativePresenter();

      if (null == model)
      {
        return IntPtr.Zero;
      }
      m_Window = Module1.CreatePresenterView(model, viewStyle, (HWND__*) hParent.ToPointer(), x, y);
      m_ShowView = model->MainView;
      m_NoteView = model->NoteView;
      return new IntPtr((void*) m_Window);
    }
    /// <summary>
    /// Takes the view of the given style and its window down; the proxy then reports the
    /// no-view fallbacks.
    /// </summary>
    public unsafe void Destroy(int viewStyle)
    {
      CHslFramePresentator* model = GetNativePresenter();

      if (null != model)
      {
        Module1.DestroyPresenterView(model, viewStyle, m_Window);
      }
      m_Window = null;
      m_ShowView = null;
      m_NoteView = null;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool IsSupportScroll(int bar)
    {
      CHslNewPresentatorNoteView* model = m_NoteView;
      
      // Without a note view no scrolling is supported.
      return  ((null != model) ? ((0 != Module1.dnz(model, bar)) ? 1 : 0) : 0) != 0;
    }
    public unsafe void OnScroll(int bar, int commandType, int pos)
    {
      uint scrollCode;
      CHslNewPresentatorNoteView* model = m_NoteView;
      
      if (null != model)
      {
        // Bar 0 places the command in the low byte with 0xFF in the high byte; other bars put it
        // in the high byte with 0xFF low. For command 3: bar 0 gives 0xFF03, bar 1 gives 0x03FF.
        if (bar == 0)
        {
          scrollCode = unchecked((byte) commandType) | 0xFF00u;
        }
        else
        {
          scrollCode = (unchecked((ushort) (((byte) commandType) << 8))) | 0xFFu;
        }
        Module1.doa(model, scrollCode, (uint) pos, 1);
      }
    }
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool IsTransitionDelay()
    {
      CHslPresentatorMainView* model = m_ShowView;
      return  ((null != model) ? ((0 != Module1.dbx(model)) ? 1 : 0) : 0) != 0;
    }
    public unsafe int GetZoomValue()
    {
      CHslNewPresentatorNoteView* model = m_NoteView;
      // Without a note view the zoom is reported as 100.
      return  (null != model) ? (int) Module1.dnv(model) : 100;
    }
    public unsafe void SetFocus()
    {
      Module1.SetViewFocus(m_Window);
    }
    public unsafe void ChangePage(int pageIndex)
    {
      CHslPresentatorMainView* model = m_ShowView;

      if (null != model)
      {
        model->ChangePage(pageIndex);
      }
    }
    /// <summary>
    /// Without a slide view there is no page, and it counts as a null page.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool IsNullPage()
    {
      CHslPresentatorMainView* model = m_ShowView;
      return (null == model) || model->IsNullPage();
    }
    /// <summary>
    /// The presenter's clock texts; null without a slide view. The timer's title is the time the
    /// presentation has run.
    /// </summary>
    public unsafe string GetTimerTitle()
    {
      return (null != m_ShowView) ? m_ShowView->GetPresentationTimeString() : null;
    }
    public unsafe string GetCurrentTimeString()
    {
      return (null != m_ShowView) ? m_ShowView->GetCurrentTimeString() : null;
    }
    public unsafe string GetTransitionTimeString()
    {
      return (null != m_ShowView) ? m_ShowView->GetTransitionTimeString() : null;
    }
    public unsafe string GetPresentationTimeString()
    {
      return (null != m_ShowView) ? m_ShowView->GetPresentationTimeString() : null;
    }
    public unsafe string GetPresentationSlide()
    {
      return (null != m_ShowView) ? m_ShowView->GetPresentationSlide() : null;
    }
    public unsafe string GetTotalPageCount()
    {
      return (null != m_ShowView) ? m_ShowView->GetTotalPageCount() : null;
    }
    /// <summary>
    /// The note view zooms in and out by 10 percent; without a note view nothing happens.
    /// </summary>
    public unsafe void SetZoomIn()
    {
      if (null != m_NoteView)
      {
        m_NoteView->SetZoom((int) m_NoteView->Zoom + 10);
      }
    }
    public unsafe void SetZoomOut()
    {
      if (null != m_NoteView)
      {
        m_NoteView->SetZoom((int) m_NoteView->Zoom - 10);
      }
    }
    public unsafe void SetZoomValue(int zoom)
    {
      if (null != m_NoteView)
      {
        m_NoteView->SetZoom(zoom);
      }
    }
    public unsafe CHslFramePresentator* GetNativePresenter()
    {
      HslPresenterProxy model = m_Presenter;
      return  null != model ? model.GetNativePresenter() : null;
    }
    public unsafe Show.IHslMarker* GetNativeMarker()
    {
      Show.CHslFramePresentator* model;
      HslPresenterProxy presenter = m_Presenter;
      if (null != presenter)
      {
        model = presenter.GetNativePresenter();
        if (null != model)
        {
          return Module1.duq(model);
        }
      }
      return null;
    }
    public unsafe Show.IHslFrameShowManager*  GetNativeFrameShowManager()
    {
      Show.CHslFramePresentator* model;
      HslPresenterProxy presenter = m_Presenter;
      if (null != presenter)
      {
        model = presenter.GetNativePresenter();
        if (null != model)
        {
          return Module1.dus(model);
        }
      }
      return null;
    }
    #region IDisposable
    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      if (disposing)
      {
        // free managed resources
    
        m_Presenter = null;
        // The presenter reference is dropped before native cleanup, and the native cleanup runs on
        // both dispose paths.
        DisposeUnmanaged();
      }
      else
      {
        // unmanaged resources
        DisposeUnmanaged();
      }
    }

    // Dispose() calls Dispose(true)
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }
    #endregion
    #region private method
    private void DisposeManaged()
    {
      m_Presenter = null;
      DisposeUnmanaged();
    }
    private unsafe void DisposeUnmanaged()
    {
      HslViewScrollSiteProxy* model = m_NativeViewScrollSite;
      
      if (null != model)
      {
        // The scroll site pointer is cleared after this call, so a second Dispose does not repeat it.
        Module1.caf(model, 1);
        m_NativeViewScrollSite = null;
      }
    }
    #endregion

    #region private variables
    private unsafe CHslPresentatorMainView* m_ShowView;
    private unsafe CHslNewPresentatorNoteView* m_NoteView;
    private int m_ViewStyle;
    private HslPresenterProxy m_Presenter;
    private unsafe HslViewScrollSiteProxy* m_NativeViewScrollSite;
    private unsafe HWND__* m_Window;
    #endregion
  }
}
