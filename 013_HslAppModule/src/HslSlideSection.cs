/*
 * A fixed record of one slide section: guid, title, start and end page indexes, and whether it is
 * expanded. The values are set once in the constructor and only read after that; Dispose has
 * nothing to release.
 */
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System;

namespace HslAppModule
{
  /// <summary>
  /// Summary description for HslSlideSection.
  /// </summary>
  public class HslSlideSection : IDisposable
  {
    /// <summary>
    /// No checks are made: null strings, negative indexes, or a start after the end are kept just
    /// as given.
    /// </summary>
    public HslSlideSection(string  guid, string  title, int startIndex, int endIndex, [MarshalAs(UnmanagedType.U1)] bool isExpand)
    {
      m_Guid = guid;
      m_Title = title;
      m_StartIndex = startIndex;
      m_EndIndex = endIndex;
      m_IsExpand = isExpand;
    }
    public string  GetGuid()
    {
      return  m_Guid;
    }
    public string  GetTitle()
    {
      return  m_Title;
    }
    public int  GetStartIndex()
    {
      return  m_StartIndex;
    }
    public int  GetEndIndex()
    {
      return  m_EndIndex;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    public bool IsExpand()
    {
      return  m_IsExpand;
    }

    #region IDisposable
    /// <summary>
    /// Empty, because the section holds only managed values.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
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
    private string m_Guid;
    private string m_Title;
    private int m_StartIndex;
    private int m_EndIndex;
    private bool m_IsExpand;
    #endregion
  }
}
