using System.Runtime.InteropServices;
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;

namespace HslAppModule
{
  /// <summary>
  /// Summary description for HslShowMarker.
  /// </summary>
  public class HslShowMarker : IDisposable
  {
    /// <summary>
    /// Holds a native show marker pointer without taking ownership; disposing only clears the field
    /// and never releases the native object.
    /// </summary>
    public unsafe HslShowMarker(Show.IHslShowMarker*  native)
    {
      m_Native = native;
    }
    public unsafe Show.IHslShowMarker*  GetNativeMarker()
    {
      return  m_Native;
    }
    public unsafe int GetNavigatorPageCount()
    {
      return (null != m_Native) ? m_Native->PageCount : 0;
    }
    /// <summary>
    /// The page the show is on, numbered as GetNavigatorPageNames lists them; -1 without a marker.
    /// </summary>
    public unsafe int GetCurrentNavigatorPageIndex()
    {
      return (null != m_Native) ? m_Native->PageIndex : -1;
    }
    public unsafe int GetCurrentNavigatorDocumentIndex()
    {
      return (null != m_Native) ? m_Native->DocumentIndex : -1;
    }
    /// <summary>
    /// Titles of the documents and names of the pages the show can go to; null without a marker.
    /// </summary>
    public unsafe List<string> GetNavigatorDocumentTitles()
    {
      return (null != m_Native) ? new List<string>(m_Native->GetLists().DocumentTitles) : null;
    }
    public unsafe List<string> GetNavigatorPageNames()
    {
      return (null != m_Native) ? new List<string>(m_Native->GetLists().PageNames) : null;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool IsExistEnableEraseInk()
    {
      return (null != m_Native) && (0 != m_Native->HasErasableInk);
    }
    /// <summary>
    /// Whether there is a page before the current one to go back to.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool IsGoToFirstPageIndex()
    {
      return (null != m_Native) && (m_Native->PageIndex > 0);
    }
    /// <summary>
    /// Past the last slide the show shows an empty (null) page, the last page the marker counts.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool IsNullPage()
    {
      return (null != m_Native) && (m_Native->PageCount > 0) && (m_Native->PageIndex >= m_Native->PageCount - 1);
    }
    #region IDisposable
    [HandleProcessCorruptedStateExceptions]
    protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      // Both branches only drop the reference, so disposing from a finalizer or explicitly has the
      // same effect.
      if (disposing)
      {
        // free managed resources
    
        if (null != m_Native)
        {
          m_Native = null;
        }
      }
      else
      {
        // unmanaged resources
        if (null != m_Native)
        {
          m_Native = null;
        }
      }
    }

    // Dispose() calls Dispose(true)
    public void Dispose()
    {
      // Dispose may be called more than once; the null check keeps later calls harmless.
      Dispose(true);
      GC.SuppressFinalize(this);
    }
    #endregion
    #region private method
    private unsafe void DisposeManaged()
    {
      if (null != m_Native)
      {
        m_Native = null;
      }
    }
    private unsafe void DisposeUnmanaged()
    {
      if (null != m_Native)
      {
        m_Native = null;
      }
    }
    #endregion

    #region private variables
    private unsafe Show.IHslShowMarker* m_Native;
    #endregion
  }
}
