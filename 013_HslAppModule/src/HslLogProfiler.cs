/*
 * Gives one shared profiler that writes timed start-up steps to the trace. GetInstance creates the
 * instance on its first call and returns that same instance afterwards. Its stopwatch starts when
 * the instance is created, so each Log line counts milliseconds from that first request.
 */
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System;
using System.Diagnostics;

namespace HslAppModule
{
  public class HslLogProfiler : IDisposable
  {
    /// <summary>
    /// Protected, so the only way to get a profiler from outside is GetInstance.
    /// </summary>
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
    /// <summary>
    /// Writes a step of the start-up to the trace, with the milliseconds since the profiler was
    /// first asked for.
    /// </summary>
    public void Log(string message)
    {
      // {0,6} right-aligns the count in six characters, so 42 ms prints as "[HslLogProfiler]
      // 42 ms " followed by the message.
      Trace.WriteLine(string.Format("[HslLogProfiler] {0,6} ms {1}", m_Watch.ElapsedMilliseconds, message));
    }
    #region IDisposable
    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
    }

    // Dispose() calls Dispose(true)
    public void Dispose()
    {
      // Dispose(true) releases nothing and s_instance is not cleared, so GetInstance keeps
      // returning the same instance and its clock keeps running.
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
    private readonly Stopwatch m_Watch = Stopwatch.StartNew();
    #endregion
  }
}
