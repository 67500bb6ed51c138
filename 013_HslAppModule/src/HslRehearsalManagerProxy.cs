/*
 * Forwards calls to a native rehearsal manager pointer, guarding each one so that a missing
 * manager yields 0, false or null. The proxy also owns at most one native record-show site, built
 * from a managed callback interface by SetSite. It releases that site with Module1.cam(site, 1)
 * whenever SetSite replaces it and again on Dispose. Dispose then clears the manager pointer
 * without freeing the manager.
 */
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System;

namespace HslAppModule
{
  /// <summary>
  /// Summary description for HslRehearsalManagerProxy.
  /// </summary>
  public class HslRehearsalManagerProxy : IDisposable
  {
    public unsafe HslRehearsalManagerProxy(IHslRehearsalManager*  native)
    {
      m_Native = native;
      // No site at first; the manager's callbacks reach a managed frame only after SetSite is
      // given one.
      m_Site = null;
    }
    /// <summary>
    /// The recorded-show frame that gets the rehearsal manager's callbacks; null detaches it. The
    /// native site of an earlier frame is released first.
    /// </summary>
    public unsafe void SetSite(IHslRecordShowSiteCli site)
    {
      if (null != m_Site)
      {
        // Releasing before creating keeps at most one native site alive; passing the same frame
        // again still builds a fresh site.
        Module1.cam(m_Site, 1);
        m_Site = null;
      }
      if (null != site)
      {
        // The new site is kept in m_Site, so the next SetSite or Dispose releases it.
        m_Site = Module1.CreateRecordShowSite(site);
      }
    }
    public unsafe void Activate()
    {
      if (null != m_Native)
      {
        m_Native->Activate();
      }
    }
    public unsafe void Deactivate()
    {
      if (null != m_Native)
      {
        m_Native->Deactivate();
      }
    }
    public unsafe void NotifyStartShow()
    {
      if (null != m_Native)
      {
        m_Native->NotifyStartShow();
      }
    }
    /// <summary>
    /// Rehearsal time of the current page and of the whole show, in milliseconds; 0 without a
    /// manager.
    /// </summary>
    public unsafe uint GetRehearsalTime()
    {
      return (null != m_Native) ? m_Native->GetRehearsalTime() : 0;
    }
    public unsafe uint GetRehearsalTotalTime()
    {
      return (null != m_Native) ? m_Native->GetRehearsalTotalTime() : 0;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool IsReheasalPause()
    {
      // Passes on the manager's IsPause; without a manager, false.
      return (null != m_Native) && m_Native->IsPause();
    }
    public unsafe string GetNoteString(int pageIndex)
    {
      return (null != m_Native) ? m_Native->GetNoteString(pageIndex) : null;
    }
    public unsafe int GetRecordState()
    {
      // Returns 0 without a manager, which IsRecording also reads as not recording.
      return (null != m_Native) ? m_Native->RecordState : 0;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool IsRecording()
    {
      // Any nonzero RecordState counts as recording, e.g. 2 as well as 1.
      return (null != m_Native) && (0 != m_Native->RecordState);
    }
    public unsafe uint GetNarrationType()
    {
      return (null != m_Native) ? m_Native->NarrationType : 0;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool IsConnectCamera()
    {
      return (null != m_Native) && m_Native->IsConnectCamera();
    }
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool IsConnectMic()
    {
      return (null != m_Native) && m_Native->IsConnectMic();
    }
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool IsPreviewCamera()
    {
      return (null != m_Native) && m_Native->IsPreviewCamera();
    }
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool IsSavingData()
    {
      return (null != m_Native) && m_Native->IsSavingData();
    }
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool IsCreateMovie()
    {
      // IsCreateMovie is an int field here; any nonzero value means true.
      return (null != m_Native) && (0 != m_Native->IsCreateMovie);
    }
    public unsafe void SetCreateMovieProperty([MarshalAs(UnmanagedType.U1)] bool isCreate, string filePath)
    {
      if (null != m_Native)
      {
        m_Native->SetCreateMovieProperty(isCreate, filePath);
      }
    }
    #region IDisposable
    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      // Both branches call DisposeUnmanaged, so disposing makes no difference to what is released.
      if (disposing)
      {
        // free managed resources
    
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
      DisposeUnmanaged();
    }
    private unsafe void DisposeUnmanaged()
    {
      // The site is released first, then the manager pointer is only set to null. A second Dispose
      // finds both null and does nothing.
      if (null != m_Site)
      {
        Module1.cam(m_Site, 1);
        m_Site = null;
      }
      if (null != m_Native)
      {
        m_Native = null;
      }
    }
    private unsafe IHslRehearsalManager*  GetNative()
    {
      return  m_Native;
    }
    #endregion

    #region private variables
    private unsafe HslRecordShowSiteProxy* m_Site;
    private unsafe IHslRehearsalManager* m_Native;
    #endregion
  }
}
