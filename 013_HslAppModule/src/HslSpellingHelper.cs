using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System;

namespace HslAppModule
{
  /// <summary>
  /// Summary description for HslSpellingHelper.
  /// </summary>
  public partial class HslSpellingHelper : IDisposable
  {

    public unsafe int GetHelpInfo()
    {
      CSpellCheckSubject* model = m_Subject;
      // Returns -1 when no spell check subject is attached.
      return  (null != model) ? Module1.dch(model) : -1;
    }
    #region IDisposable
    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
    {
      // Both dispose paths run the same cleanup, eac.
      if (A_0)
      {
        // free managed resources
    
        eac();
      }
      else
      {
        // unmanaged resources
        eac();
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
      eac();
    }
    private unsafe void eac()
    {
      m_Subject = null;
    }
    #endregion

    #region private variables
    private bool m_IgnoreInactive;
    private unsafe CSpellCheckSubject* m_Subject;
    #endregion
  }
}
