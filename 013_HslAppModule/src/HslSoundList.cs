using System.Runtime.InteropServices;
using System;
using System.Runtime.ExceptionServices;

namespace HslAppModule
{
  /// <summary>
  /// Summary description for HslSoundList.
  /// </summary>
  public class HslSoundList : IDisposable
  {
    /// <summary>
    /// The pointer may be null; every accessor below checks for that and returns a fallback instead
    /// of calling into the engine.
    /// </summary>
    public unsafe HslSoundList(CHslUserSoundList*  userSoundList)
    {
      m_UserSoundList = userSoundList;
    }
    public unsafe int GetUserSoundCount()
    {
      // Returns -1 when no user sound list is attached, so callers can tell "no list" from an
      // empty list of 0.
      return  null != m_UserSoundList ? (int) Module1.dnk(m_UserSoundList) : -1;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool IsChangedUserSoundList()
    {
      // With no list attached nothing can have changed, so false is reported.
      if (null == m_UserSoundList)
      {
        return  false;
      }
      else
      {
        return  Module1.dno(m_UserSoundList);
      }
    }
    public unsafe void SetChangedUserSoundList([MarshalAs(UnmanagedType.U1)] bool isChanged)
    {
      // Setting the flag is silently ignored when no list is attached.
      if (null != m_UserSoundList)
      {
        Module1.dnp(m_UserSoundList, isChanged);
      }
    }
    public unsafe int GetSoundListCount()
    {
      // Reads the global sound list directly from engine memory at fixed offsets, independent of
      // m_UserSoundList; any layout change in the native type breaks this.
      std.gc* model = (std.gc*) ((nint) Module1.dth(Module1.dti()) + 24);
      // The two words are end and begin of a vector of 4-byte entries, so the byte difference
      // shifted right by 2 gives the count, e.g. (0x140 - 0x100) >> 2 = 16.
      return  (int) (*(uint*) ((nint) model + 4) - *(uint*) model) >> 2;
    }
    #region IDisposable
    [HandleProcessCorruptedStateExceptions]
    protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
    {
      if (A_0)
      {
        // free managed resources
    
        m_UserSoundList = null;
      }
      else
      {
        // unmanaged resources
        m_UserSoundList = null;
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
      m_UserSoundList = null;
    }
    private unsafe void DisposeUnmanaged()
    {
      m_UserSoundList = null;
    }
    private unsafe CHslUserSoundList*  GetUserSoundList()
    {
      return  m_UserSoundList;
    }
    #endregion

    #region private variables
    private unsafe CHslUserSoundList* m_UserSoundList;
    #endregion
  }
}
