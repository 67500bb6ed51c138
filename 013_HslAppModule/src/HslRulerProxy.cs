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
    
    /// <summary>
    /// The kind of tab stop that a click on the ruler adds.
    /// </summary>
    public unsafe int GetCurrentTabType()
    {
      return  (null != m_Native) ? m_Native->CurrentTabType : 0;
    }
    public unsafe void SetCurrentTabType(int type)
    {
      if (null != m_Native)
      {
        m_Native->CurrentTabType = type;
      }
    }
    /// <summary>
    /// Adds a tab stop of the current kind while the user drags it; the index of the new stop, or
    /// -1 without a ruler.
    /// </summary>
    public unsafe int AddUserTab(float position)
    {
      return  (null != m_Native) ? m_Native->AddTab(position) : -1;
    }
    public unsafe int GetTabCount()
    {
      return  (null != m_Native) ? m_Native->GetTabs().Count : 0;
    }
    /// <summary>
    /// Kind of the tab stop being added (the ruler's current kind), or of the stop at index.
    /// </summary>
    public int GetUserTabType()
    {
      return  GetCurrentTabType();
    }
    public unsafe int GetUserTabType(int index)
    {
      IHslRuler.Tab tab = (null != m_Native) ? m_Native->GetTab(index) : null;
      return  (null != tab) ? tab.Type : 0;
    }
    public unsafe float GetUserTabPos(int index)
    {
      IHslRuler.Tab tab = (null != m_Native) ? m_Native->GetTab(index) : null;
      return  (null != tab) ? tab.Position : 0.0f;
    }
    public unsafe void SetUserTabPos(int index, float position)
    {
      IHslRuler.Tab tab = (null != m_Native) ? m_Native->GetTab(index) : null;
      if (null != tab)
      {
        tab.Position = position;
      }
    }
    /// <summary>
    /// Commits the dragged tab stop at the position, or, with isRemove, takes it away.
    /// </summary>
    public unsafe void ChangeUserTabSpace(float position, int index, int flag, int normalTabSize)
    {
      if (null != m_Native)
      {
        m_Native->ChangeTab(position, index, flag, false, normalTabSize);
      }
    }
    public unsafe void ChangeUserTabSpace(int index, int flag, [MarshalAs(UnmanagedType.U1)] bool isRemove, int normalTabSize)
    {
      if (null != m_Native)
      {
        m_Native->ChangeTab(GetUserTabPos(index), index, flag, isRemove, normalTabSize);
      }
    }
    /// <summary>
    /// The standard tab step (flag 3) in logical units.
    /// </summary>
    public unsafe void ChangeIndentSpaceStep(int flag, int step)
    {
      if (null != m_Native)
      {
        m_Native->IndentSpaceStep = step;
      }
    }
    public unsafe void SetTabEditing([MarshalAs(UnmanagedType.U1)] bool isEditing)
    {
      if (null != m_Native)
      {
        m_Native->IsTabEditing = isEditing ? 1 : 0;
      }
    }
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool IsEditable()
    {
      return  (null != m_Native) && (0 != m_Native->IsEditable);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool IsFocusTextEditor()
    {
      return  (null != m_Native) && (0 != m_Native->IsFocusTextEditor);
    }
    /// <summary>
    /// Where the paragraph's first line and its other lines start; null without a ruler.
    /// </summary>
    public unsafe HslRulerLineStartPos GetLineStartPos()
    {
      if (null == m_Native)
      {
        return  null;
      }
      HslRulerLineStartPos pos = new HslRulerLineStartPos();
      pos.FirstLine = m_Native->FirstLineStart;
      pos.OtherLine = m_Native->OtherLineStart;
      return  pos;
    }
    /// <summary>
    /// Moves an indent marker (IndentType as int) to the position, or by it for the left indent.
    /// </summary>
    public unsafe void SetGridPoint(int type, float value)
    {
      if (null != m_Native)
      {
        m_Native->SetGridPoint(type, value);
      }
    }
    /// <summary>
    /// The guide line the view draws over the text while a tab or indent is dragged.
    /// </summary>
    public unsafe void DrawTabSpaceGuide(float position, float space)
    {
      if (null != m_Native)
      {
        m_Native->GridPoint = space;
      }
    }
    #region IDisposable
    [HandleProcessCorruptedStateExceptions]
    protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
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
