/*
 * Holds where an insert mark sits in a thumbnail list: a group index, an item index and a validity
 * flag. The values are set in the constructor and only read afterwards; Dispose releases nothing.
 */
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System;

namespace HslAppModule
{
  /// <summary>
  /// Summary description for HslThumbnailInsertCursor.
  /// </summary>
  public class HslThumbnailInsertCursor : IDisposable
  {
    /// <summary>
    /// Both indexes are stored as given, negatives included, and isValid is the caller's own flag
    /// rather than a value worked out from them.
    /// </summary>
    public HslThumbnailInsertCursor(int groupIndex, int itemIndex, [MarshalAs(UnmanagedType.U1)] bool isValid)
    {
      m_GroupIndex = groupIndex;
      m_ItemIndex = itemIndex;
      m_IsValid = isValid;
    }
    public int  GetGroupIndex()
    {
      return  m_GroupIndex;
    }
    public int  GetItemIndex()
    {
      return  m_ItemIndex;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    public bool IsValid()
    {
      return  m_IsValid;
    }

    #region IDisposable
    /// <summary>
    /// Empty, because the cursor holds only managed values.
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
    private int m_GroupIndex;
    private int m_ItemIndex;
    private bool m_IsValid;
    #endregion
  }
}
