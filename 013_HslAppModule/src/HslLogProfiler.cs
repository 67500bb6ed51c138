using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System;

namespace HslAppModule
{
  /// <summary>
  /// Process-wide singleton; the lazy creation is not locked, so concurrent first calls may build
  /// two instances.
  /// </summary>
  public class HslLogProfiler : IDisposable
  {
    protected HslLogProfiler()
    {
    }
    public static HslLogProfiler GetInstance()
    {
      if (null == s_instance)
      {
        s_instance = new HslLogProfiler();
      }
      return  s_instance;
    }
    #region IDisposable
    /// <summary>
    /// Holds no resources, so disposal has nothing to free.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
    {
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
    }
    private void DisposeUnmanaged()
    {
    }
    #endregion

    #region private variables
    private static HslLogProfiler s_instance = null;
    #endregion
  }
}
