// Stand-in for the engine's frame proxy (the managed face of a document frame): the spelling-check subject of its document.
namespace HslAppModule
{
  public partial class HslFrameProxy
  {
    /// <summary>The document's spelling-check subject, made on first use.</summary>
    public unsafe CSpellCheckSubject* GetNativeSpellCheckSubject()
    {
      if (null == m_SpellCheckSubject)
      {
        m_SpellCheckSubject = Module1.New<CSpellCheckSubject>();
        m_SpellCheckSubject->CurState = -1;
      }
      return m_SpellCheckSubject;
    }
    private unsafe CSpellCheckSubject* m_SpellCheckSubject;
  }
}
