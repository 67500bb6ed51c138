/*
 * Answers the thumbnail pane's page questions through the presenter's native show navigator. The
 * constructor only stores the presenter, and InitNativeView must run afterwards to take the
 * navigator from it. Until then, or when the presenter has no native side, every navigator query
 * returns its fallback: 0 for the ratio and count, -1 for an index, null for a guid and false for
 * a flag. The per-page flags look up the page by index through Module1.dro and read it only when
 * Module1.drf gives 0 for it. Dispose drops the presenter reference and leaves the navigator
 * pointer as it was.
 */
using Show;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System;

namespace HslAppModule
{
  /// <summary>
  /// Summary description for HslPresenterThumbnailViewProxy.
  /// </summary>
  public class HslPresenterThumbnailViewProxy : IHslUpdateThumbnailSiteCli, IDisposable
  {
    /// <summary>
    /// The navigator starts null, so every query below gives its fallback until InitNativeView is
    /// called.
    /// </summary>
    public unsafe HslPresenterThumbnailViewProxy(HslPresenterProxy presenter, int  viewStyle)
    {
      m_pNaviagtor = null;
      m_ViewStyle = viewStyle;
      m_Presenter = presenter;
    }

    /// <summary>
    /// Takes the presenter's show navigator, through which the page queries below answer.
    /// </summary>
    public unsafe void InitNativeView()
    {
      CHslFramePresentator* model = GetNativePresenter();
      // The navigator is read once here; if the presenter later changes its navigator, the proxy
      // sees the change only after this method runs again.
      m_pNaviagtor = (null != model) ? model->Navigator : null;
    }

    /// <summary>
    /// Page height over width; 0 without a navigator.
    /// </summary>
    public unsafe float GetPageSizeRatio()
    {
      CHslShowNavigator* model = m_pNaviagtor;
      return (null != model) ? model->PageSizeRatio : 0.0f;
    }
    public unsafe string GetPageGUID(int pageIndex)
    {
      CHslShowNavigator* model = m_pNaviagtor;
      // A negative index returns null without reaching the navigator, so only 0 and above are cast
      // to uint.
      return (null != model && pageIndex >= 0) ? model->GetPageGuid((uint) pageIndex) : null;
    }
    public unsafe int GetPageIndex(string pageGuid)
    {
      CHslShowNavigator* model = m_pNaviagtor;
      return (null != model) ? model->GetPageIndex(pageGuid) : -1;
    }

    #region  IHslUpdateThumbnailSiteCli
    public virtual int  GetMasterPageIndex(string pageGuid)
    {
      // No master-page lookup is done: every guid gives -1.
      return -1;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    public virtual unsafe bool IsHideSlide(int pageIndex)
    {
      CHslShowPage* page;
      CHslShowNavigator* navigator = m_pNaviagtor;

      if (null != navigator)
      {
        // The int index is cast to uint without a check, so -1 reaches dro as 4294967295.
        page = Module1.dro(navigator, (uint) pageIndex);
        if ((null != page) && (0 == Module1.drf(page)))
        {
          // The ternary gives 1 or 0, and the comparison turns that back into a bool, which is
          // true only when drg is nonzero.
          return ((0 != Module1.drg(page)) ? 1 : 0) != 0;
        }
      }
      return  false;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    public virtual unsafe bool IsAnimationTransition(int pageIndex)
    {
      CHslShowPage* page;
      CHslNextTransitionInfo* transitionInfo;
      CHslShowNavigator* navigator = m_pNaviagtor;

      if (null != navigator)
      {
        page = Module1.dro(navigator, (uint) pageIndex);
        if ((null != page) && (0 == Module1.drf(page)))
        {
          // A timing from drk with argument 0 is enough to return true; only when there is none
          // does the transition info decide.
          CHslTiming* timing = Module1.drk(page, 0);
          transitionInfo = Module1.drj(page);
          if (null == timing)
          {
            // Only the first 4 bytes of the transition info are read, as an int. With no timing
            // and that int at 0, or with no info at all, the answer is false.
            if ((null == transitionInfo) || (0 == *((int*) transitionInfo)))
            {
              return  false;
            }
          }
          return  true;
        }
      }
      return  false;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    public virtual unsafe bool IsEditedSlide(int pageIndex)
    {
      CHslActiveSlide* activeSlide;
      CHslShowPage* page;
      CHslShowNavigator* navigator = m_pNaviagtor;

      if (null != navigator)
      {
        page = Module1.dro(navigator, (uint) pageIndex);
        // Unlike the two queries above, there is no drf check here; the answer comes only from the
        // page's active slide through dtm.
        if (null != page)
        {
          activeSlide = Module1.drl(page);
          if (null != activeSlide)
          {
            return ((0 != Module1.dtm((CHslBaseSlide*) activeSlide)) ? 1 : 0) != 0;
          }
        }
      }
      return  false;
    }
    public virtual string  GetAutoTransitionTime(int pageIndex)
    {
      // Returns an empty string, not null, for every page; the thumbnail path below does the same.
      return  "";
    }
    public virtual string  GetThumbnailImagePath(int pageIndex)
    {
      return  "";
    }
    [return: MarshalAs(UnmanagedType.U1)]
    public virtual bool IsPreserveMaster(int pageIndex)
    {
      return  false;
    }
    /// <summary>
    /// Releases nothing; Dispose is the only cleanup, and it clears only the presenter.
    /// </summary>
    public void Destroy()
    {
    }
    #endregion

    #region IDisposable
    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      // Only m_Presenter is dropped. m_pNaviagtor keeps its value, so page queries still go
      // through it after Dispose.
      if (disposing)
      {
        // free managed resources
    
        m_Presenter = null;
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
    }
    private void DisposeUnmanaged()
    {
    }
    #endregion
    #region NativeMethod
    public unsafe int GetPageCount()
    {
      CHslShowNavigator* model = m_pNaviagtor;
      // The navigator's unsigned count is cast to int; it is 0 without a navigator.
      return  (null != model) ? ((int) Module1.drn(model)) : 0;
    }
    public unsafe int GetCurrentPageIndex()
    {
      CHslShowNavigator* model = m_pNaviagtor;
      return  (null != model) ? ((int) Module1.drp(model)) : -1;
    }
    /// <summary>
    /// Null when there is no presenter or when the presenter has no native side; InitNativeView
    /// turns this into a null navigator.
    /// </summary>
    private unsafe CHslFramePresentator* GetNativePresenter()
    {
      HslPresenterProxy model = m_Presenter;
      return  (null != model) ? model.GetNativePresenter() : null;
    }
    /// <summary>
    /// Follows the same null chain as GetNativePresenter, then asks Module1.duq for the marker; the
    /// frame show manager below uses Module1.dus the same way.
    /// </summary>
    private unsafe IHslMarker* GetNativeMarker()
    {
      CHslFramePresentator* model;
      HslPresenterProxy presenter = m_Presenter;

      if (null != presenter)
      {
        model = presenter.GetNativePresenter();
        if (null != model)
        {
          return  Module1.duq(model);
        }
      }
      return  null;
    }
    private unsafe IHslFrameShowManager* GetNativeFrameShowManager()
    {
      CHslFramePresentator* model;
      HslPresenterProxy presenter = m_Presenter;
      if (null != presenter)
      {
        model = presenter.GetNativePresenter();
        if (null != model)
        {
          return  Module1.dus(model);
        }
      }
      return  null;
    }
    #endregion

    #region private variables
    private unsafe Show.CHslShowNavigator* m_pNaviagtor;
    private int m_ViewStyle;
    private HslPresenterProxy m_Presenter;
    #endregion
  }
}
