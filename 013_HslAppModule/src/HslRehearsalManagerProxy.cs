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
    /// <summary>
    /// The site starts as null and is only released if it has been set, so disposing right after
    /// construction does nothing native.
    /// </summary>
    public unsafe HslRehearsalManagerProxy(IHslRehearsalManager*  native)
    {
      m_Native = native;
      m_Site = null;
    }
    #region IDisposable
    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
    {
      if (A_0)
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
      // The site is released before the native manager reference is dropped, and the field is
      // cleared so a second Dispose does not release it again.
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
