/*
 * Wraps a native printer pointer that it is handed but does not allocate. The name, driver, port
 * and comment getters each read a 32-bit value at a fixed byte offset (4, 8, 12 and 16) and
 * convert it with MarshalUtil.ToNetString. Status comes from offset 20 and paper-source values
 * from offsets 44 and 46, while property changes go to Module1 calls. Dispose only sets the
 * pointer to null.
 */
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using TalretecBaseModule;
using System;

namespace HslAppModule
{
  /// <summary>
  /// Wrapper class CHslPrinter.
  /// </summary>
  public class HslPrinter : IDisposable
  {
    /// <summary>
    /// Stores the pointer only; nothing here or in Dispose frees the native printer.
    /// </summary>
    public unsafe HslPrinter(CHslPrinter*  native)
    {
      m_Native = native;
    }
    public unsafe string  GetPrinterName()
    {
      CHslPrinter* model = m_Native;
      // The 32-bit value at byte offset 4 is handed to MarshalUtil.ToNetString; the next three
      // getters do the same at 8, 12 and 16, and each returns null without a printer.
      return  (null != model) ? MarshalUtil.ToNetString(*((int*) ((nint) model + 4))) : null;
    }
    public unsafe string  GetDriverName()
    {
      CHslPrinter* model = m_Native;
      return  (null != model) ? MarshalUtil.ToNetString(*((int*) ((nint) model + 8))) : null;
    }
    public unsafe string  GetPortName()
    {
      CHslPrinter* model = m_Native;
      return  (null != model) ? MarshalUtil.ToNetString(*((int*) ((nint) model + 12))) : null;
    }
    public unsafe string  GetComment()
    {
      CHslPrinter* model = m_Native;
      return  (null != model) ? MarshalUtil.ToNetString(*((int*) ((nint) model + 16))) : null;
    }
    public unsafe uint  GetStatus()
    {
      // Status is the 32-bit value at offset 20, read as int and cast to uint, so a stored -1
      // comes back as 4294967295.
      return  (uint) *((int*) ((nint) m_Native + 20));
    }
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool IsReady()
    {
      // Ready only when that same status value is 0; any other status, such as 1, gives false.
      return ((0 == *((int*) ((nint) m_Native + 20))) ? 1 : 0) != 0;
    }
    public unsafe int DoPrinterPropertyDlg(System.IntPtr parentWindowHandle)
    {
      HWND__* model;
      CHslPrinter* printer = m_Native;
      
      model = (HWND__*) parentWindowHandle.ToPointer();
      // The handle is passed through as a window pointer, and Module1.dql's int result is returned
      // unchanged.
      return  Module1.dql(printer, model);
    }
    public unsafe void SetVirtualPrinter([MarshalAs(UnmanagedType.U1)] bool isVirtual, int index, short defaultSource)
    {
      // The bool is sent as 1 or 0; index and defaultSource pass through unchanged.
      Module1.dqm(m_Native, isVirtual ? 1 : 0, index, defaultSource);
    }
    public unsafe int GetMaxCopies()
    {
      CHslPrinter* model = m_Native;
      return  (null != model) ? Module1.dqh(model) : 0;
    }
    public unsafe void CommitDevMode()
    {
      CHslPrinter* model = m_Native;
      
      if (null != model)
      {
        Module1.dqk(model);
      }
    }
    public unsafe void SetProperty([MarshalAs(UnmanagedType.U1)] bool isPDF, [MarshalAs(UnmanagedType.U1)] bool isCollate, int copies)
    {
      CHslPrinter* model = m_Native;
      if (null != model)
      {
        // The three settings go in this order: the PDF flag as 1 or 0, then collate, then copies
        // cast to short, so 70000 copies arrives as 4464.
        Module1.dqn(model, isPDF ? 1 : 0);
        Module1.dqi(m_Native, isCollate);
        Module1.dqg(m_Native, (short) copies);
      }
    }
    /// <summary>
    /// Whether the printer is the "print to PDF" entry that the program adds to the list.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool IsSelectedExtPrintToPDF()
    {
      CHslPrinter* model = m_Native;
      // Reads the native IsPDF field as an int; any nonzero value is true, and the result is false
      // without a printer.
      return  (null != model) && (0 != model->IsPDF);
    }
    public unsafe short GetDefaultSource(ref short defaultSource)
    {
      CHslPrinter* model;
      CHslPrinter* printer = m_Native;
      
      if (null == printer)
      {
        return 0;
      }
      model = printer;
      // Two 16-bit values are read: offset 46 is returned and offset 44 goes out through
      // defaultSource. Without a printer the result is 0 and defaultSource keeps the caller's
      // value.
      short num = *((short*) ((nint) model + 46));
      defaultSource = *((short*) ((nint) model + 44));
      return  num;
    }
    #region IDisposable
    [HandleProcessCorruptedStateExceptions]
    protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      // Both branches do the same thing: they clear the pointer and free nothing.
      if (disposing)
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
    #endregion

    #region private variables
    private unsafe CHslPrinter* m_Native;
    #endregion
  }
}
