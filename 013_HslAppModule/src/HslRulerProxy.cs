using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System;

namespace HslAppModule
{
  /// <summary>
  /// Wrapper class IHslRuler.
  /// </summary>
  public partial class HslRulerProxy : IDisposable
  {
    /// <summary>
    /// The native ruler comes from InitRuler; disposal only clears the pointer and never releases
    /// the ruler.
    /// </summary>
    public unsafe HslRulerProxy(HslViewProxy viewProxy, int style)
    {
      m_Native = null;
      m_Native = InitRuler(viewProxy, style);
    }
    
    #region IDisposable
    [HandleProcessCorruptedStateExceptions]
    protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
    {
      if (A_0)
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
    private unsafe IHslRuler*  GetNative()
    {
      return  m_Native;
    }
    private unsafe IHslRuler*  InitRuler(HslViewProxy viewProxy, int style)
    {
      // Without a view there is no ruler to wrap.
      return  (null != viewProxy) ? viewProxy.GetNativeRuler(style) : null;
    }
    #endregion

    #region private variables
    private unsafe IHslRuler* m_Native;
    #endregion
  }
}
