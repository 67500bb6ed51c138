// Stand-in for the engine's slide masters: a document has one slide master, named after its theme
// (as the status bar names it), holding the layouts of a new presentation, as the slide master
// view's thumbnail tree and the layout galleries read them (kept in memory: a save writes none).
using System;
using System.Collections.Generic;
using System.Linq;

namespace HslAppModule
{
  public partial class HslFrameProxy
  {
    /// <summary>The layouts of a document's slide master, in order.</summary>
    internal static readonly string[] DefaultLayouts = { "Title Slide", "Title and Content", "Section Header", "Two Content", "Comparison", "Title Only", "Blank", "Content with Caption", "Picture with Caption", "Title and Vertical Text", "Vertical Title and Text" };

    /// <summary>The GUIDs of the document's slide master and of its layouts, made when first asked for; none until then.</summary>
    private string m_MasterGuid;
    private List<string> m_LayoutGuids;

    private void MakeMaster()
    {
      if (m_MasterGuid != null)
        return;
      m_MasterGuid = Guid.NewGuid().ToString("B").ToUpperInvariant();
      m_LayoutGuids = DefaultLayouts.Select(layout => Guid.NewGuid().ToString("B").ToUpperInvariant()).ToList();
    }

    /// <summary>One slide master for a document, none without one.</summary>
    public int GetSlideMasterCount() { return m_IsAttached ? 1 : 0; }
    /// <summary>The masters' names: the document's theme's.</summary>
    public List<string> GetSlideMasterNames() { return m_IsAttached ? new List<string> { m_ThemeName } : new List<string>(); }
    public string GetSlideMasterName() { return m_IsAttached ? m_ThemeName : string.Empty; }
    /// <summary>The number of layouts of the master at index.</summary>
    public int GetSlideLayoutCount(int index) { return index >= 0 && index < GetSlideMasterCount() ? DefaultLayouts.Length : 0; }
    public List<string> GetSlideLayoutNames(int index) { return new List<string>(DefaultLayouts.Take(GetSlideLayoutCount(index))); }

    /// <summary>The GUID of the master at index; empty for none.</summary>
    internal string GetSlideMasterGUID(int index)
    {
      if (index < 0 || index >= GetSlideMasterCount())
        return string.Empty;
      MakeMaster();
      return m_MasterGuid;
    }

    /// <summary>The number of layouts of the master of masterGuid, 0 for another GUID.</summary>
    internal int GetSlideLayoutCount(string masterGuid) { return masterGuid == GetSlideMasterGUID(0) && masterGuid.Length > 0 ? DefaultLayouts.Length : 0; }

    /// <summary>The GUID of the layout at index of the master of masterGuid; empty for none.</summary>
    internal string GetSlideLayoutGUID(string masterGuid, int index) { return index >= 0 && index < GetSlideLayoutCount(masterGuid) ? m_LayoutGuids[index] : string.Empty; }
  }
}
