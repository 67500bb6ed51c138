// Stand-in for the engine's document marker proxy (the managed face of IHslMarker): the document's theme manager.
using Show;

namespace HslAppModule
{
  public partial class HslMarker
  {
    public unsafe HslMarker()
    {
      m_ThemeManager = Module1.New<CHslThemeManager>();
    }
    public unsafe CHslThemeManager* GetNativeThemeManager()
    {
      return m_ThemeManager;
    }
    /// <summary>A proxy over this document's theme manager, which the proxy does not own.</summary>
    public HslThemeManagerProxy GetThemeManager()
    {
      return new HslThemeManagerProxy(this);
    }
    /// <summary>The id of a font face in the document's font table, added when it is new.</summary>
    public int RegisterFontFace(string faceName)
    {
      int id = m_FontFaces.IndexOf(faceName);
      if (id < 0)
      {
        m_FontFaces.Add(faceName);
        id = m_FontFaces.Count - 1;
      }
      return id;
    }
    private readonly System.Collections.Generic.List<string> m_FontFaces = new System.Collections.Generic.List<string>();
    private unsafe CHslThemeManager* m_ThemeManager;
  }
}
