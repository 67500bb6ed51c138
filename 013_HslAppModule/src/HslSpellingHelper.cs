using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System;
using System.Collections.Generic;

namespace HslAppModule
{
  /// <summary>
  /// Summary description for HslSpellingHelper.
  /// </summary>
  public partial class HslSpellingHelper : IDisposable
  {
    /// <summary>
    /// Checks the spelling of the frame's document, through the document's check subject.
    /// </summary>
    public unsafe HslSpellingHelper(HslFrameProxy frame)
    {
      m_Subject = (null != frame) ? frame.GetNativeSpellCheckSubject() : null;
    }
    /// <summary>
    /// Where the check stands; below 0 when it has ended (or without a subject).
    /// </summary>
    public unsafe int GetCurState()
    {
      return  (null != m_Subject) ? m_Subject->CurState : -1;
    }
    /// <summary>
    /// Starts again from the top of the document.
    /// </summary>
    public unsafe void OnStartFromCeiling()
    {
      if (null != m_Subject)
      {
        m_Subject->Next();
      }
    }
    public unsafe void OnSkip([MarshalAs(UnmanagedType.U1)] bool isReStart)
    {
      if (null != m_Subject)
      {
        m_Subject->Next();
      }
    }
    public unsafe void OnSkipAll()
    {
      if (null != m_Subject)
      {
        m_Subject->SkipAll();
      }
    }
    /// <summary>
    /// Replaces the misspelt word (or every one like it) and goes on to the next.
    /// </summary>
    public unsafe void OnReplace(string replaceWord)
    {
      if (null != m_Subject)
      {
        m_Subject->Replace(replaceWord, false);
      }
    }
    public unsafe void OnReplaceAll(string replaceWord)
    {
      if (null != m_Subject)
      {
        m_Subject->Replace(replaceWord, true);
      }
    }
    /// <summary>
    /// Adds the misspelt word to the user dictionary; false when there is no word to add.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool OnInsertDic()
    {
      return  (null != m_Subject) && m_Subject->InsertDic();
    }
    public unsafe void OnExit()
    {
      if (null != m_Subject)
      {
        m_Subject->CurState = -1;
      }
    }
    public unsafe string GetErrorWord()
    {
      return  (null != m_Subject) ? m_Subject->GetState().ErrorWord : null;
    }
    public unsafe string GetErrorAttr()
    {
      return  (null != m_Subject) ? m_Subject->GetState().ErrorAttr : null;
    }
    public unsafe int GetErrorDepthType()
    {
      return  (null != m_Subject) ? m_Subject->ErrorDepthType : -1;
    }
    /// <summary>
    /// Whether there is help (an explanation) for the current error.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool IsErrorHelp()
    {
      return  (null != m_Subject) && (0 != m_Subject->HelpInfo);
    }
    public unsafe void SetSearchOrder(int order)
    {
      if (null != m_Subject)
      {
        m_Subject->SearchOrder = order;
      }
    }
    public unsafe int GetSearchOrder()
    {
      return  (null != m_Subject) ? m_Subject->SearchOrder : -1;
    }
    public unsafe int GetSuggestionCount()
    {
      return  (null != m_Subject) ? m_Subject->GetState().Suggestions.Count : 0;
    }
    public unsafe IList<string> GetSuggestionWordList()
    {
      return  (null != m_Subject) ? new List<string>(m_Subject->GetState().Suggestions) : null;
    }

    public unsafe int GetHelpInfo()
    {
      CSpellCheckSubject* model = m_Subject;
      // Returns -1 when no spell check subject is attached.
      return  (null != model) ? Module1.dch(model) : -1;
    }
    #region IDisposable
    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      // Both dispose paths run the same cleanup, eac.
      if (disposing)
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
