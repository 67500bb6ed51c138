using System.Runtime.InteropServices;
using System;
using System.Collections.Generic;
using System.IO;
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
    /// <summary>
    /// File names of the user's sounds, in list order; empty without a list.
    /// </summary>
    public unsafe List<string> GetUserSoundNames()
    {
      List<string> names = new List<string>();
      if (null != m_UserSoundList)
      {
        foreach (string path in m_UserSoundList->GetPaths())
        {
          names.Add(Path.GetFileName(path));
        }
      }
      return  names;
    }
    /// <summary>
    /// The full path of a user sound given by file name; a name that is no user sound comes back
    /// as it was.
    /// </summary>
    public unsafe string GetUserSoundPath(string fileName)
    {
      if (null != m_UserSoundList)
      {
        foreach (string path in m_UserSoundList->GetPaths())
        {
          if (string.Equals(Path.GetFileName(path), fileName, StringComparison.OrdinalIgnoreCase))
          {
            return  path;
          }
        }
      }
      return  fileName;
    }
    /// <summary>
    /// The id under which the engine has cached a user sound: its place in the list plus one, or
    /// 0 when it is not a cached user sound.
    /// </summary>
    public unsafe int GetUserSoundCacheIndex(string path)
    {
      return  (null != m_UserSoundList) ? m_UserSoundList->GetPaths().IndexOf(path) + 1 : 0;
    }
    public unsafe void InsertExternalSoundItem(string path, [MarshalAs(UnmanagedType.U1)] bool isChanged)
    {
      if (null != m_UserSoundList)
      {
        m_UserSoundList->Insert(path, isChanged);
      }
    }
    /// <summary>
    /// Names of the built-in sounds (their file names without extension), in list order.
    /// </summary>
    public unsafe List<string> GetSoundNames()
    {
      List<string> names = new List<string>();
      foreach (string fileName in Module1.dth(Module1.dti())->GetFileNames())
      {
        names.Add(Path.GetFileNameWithoutExtension(fileName));
      }
      return  names;
    }
    public unsafe string GetSoundFileName(int index)
    {
      List<string> fileNames = Module1.dth(Module1.dti())->GetFileNames();
      return  (index >= 0 && index < fileNames.Count) ? fileNames[index] : null;
    }
    /// <summary>
    /// Place of a built-in sound in the list, by file name; -1 when it is not built in.
    /// </summary>
    public unsafe int GetItemIndexSoundList(string fileName)
    {
      return  Module1.dth(Module1.dti())->GetFileNames().FindIndex(name => string.Equals(name, fileName, StringComparison.OrdinalIgnoreCase));
    }
    #region IDisposable
    [HandleProcessCorruptedStateExceptions]
    protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      if (disposing)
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
