// Stand-in for the engine's slide masters: a document has one slide master, named after its theme
// (as the status bar names it), holding the layouts of a new presentation and those Insert layout
// adds, as the slide master view's thumbnail tree and the layout galleries read them, and each
// slide's layout, which the layout galleries set and read (kept in memory: a save writes none).
using System;
using System.Collections.Generic;
using System.Linq;
using TalretecParameterSetModule;

namespace HslAppModule
{
  public partial class HslFrameProxy
  {
    /// <summary>The layouts of a document's slide master, in order.</summary>
    internal static readonly string[] DefaultLayouts = { "Title Slide", "Title and Content", "Section Header", "Two Content", "Comparison", "Title Only", "Blank", "Content with Caption", "Picture with Caption", "Title and Vertical Text", "Vertical Title and Text" };

    /// <summary>
    /// The layouts the slide master tab's layout list offers to insert, by the groups its lists stand for
    /// (InsertMasterLayoutListActor: body 0, media 1, content 2, other 3), as places in DefaultLayouts.
    /// </summary>
    internal static readonly int[][] LayoutPresetGroups = { new[] { 0, 2, 5, 9, 10 }, new[] { 8 }, new[] { 1, 3, 4, 7 }, new[] { 6 } };
    /// <summary>Insert layout's set item of the layout picked in the list (HslDef.HslParameter.HSL_PARAMETER_SLIDEMASTERLAYOUT).</summary>
    internal const int SlideMasterLayoutItem = 19;
    /// <summary>The name of a layout Insert layout adds with none picked.</summary>
    internal const string CustomLayout = "Custom Layout";

    /// <summary>The GUIDs of the document's slide master and of its layouts, and the layouts' names, made when first asked for; none until then.</summary>
    private string m_MasterGuid;
    private List<string> m_LayoutGuids;
    private List<string> m_Layouts;

    private void MakeMaster()
    {
      if (m_MasterGuid != null)
        return;
      m_MasterGuid = Guid.NewGuid().ToString("B").ToUpperInvariant();
      m_Layouts = new List<string>(DefaultLayouts);
      m_LayoutGuids = DefaultLayouts.Select(layout => Guid.NewGuid().ToString("B").ToUpperInvariant()).ToList();
    }

    /// <summary>The layouts of the document's master, none without a document.</summary>
    private List<string> MasterLayouts()
    {
      if (GetSlideMasterCount() == 0)
        return new List<string>();
      MakeMaster();
      return m_Layouts;
    }

    /// <summary>
    /// Adds a layout at the end of the document's master (the master view shows no layout picked to add it after): the layout
    /// picked in the insert layout list (its group and place at 28672 and 28673 of the set at SlideMasterLayoutItem), else a
    /// custom one; false without a document or for a pick the list does not hold.
    /// </summary>
    internal bool InsertMasterLayout(TalretecParameterSet set)
    {
      TalretecParameterSet pick = set != null ? set.GetItemSet(SlideMasterLayoutItem) : null;
      int group = pick != null ? pick.GetUInt(PresetGroupItem) : 0, index = pick != null ? pick.GetUInt(PresetIndexItem) : 0;
      if (GetSlideMasterCount() == 0 || pick != null && (group < 0 || group >= LayoutPresetGroups.Length || index < 0 || index >= LayoutPresetGroups[group].Length))
        return false;
      MasterLayouts().Add(pick != null ? DefaultLayouts[LayoutPresetGroups[group][index]] : CustomLayout);
      m_LayoutGuids.Add(Guid.NewGuid().ToString("B").ToUpperInvariant());
      m_IsModified = true;
      return true;
    }

    /// <summary>The layout of each page given one (its place in the master's layouts), by page GUID; a page without one has the first.</summary>
    private readonly Dictionary<string, int> m_PageLayouts = new Dictionary<string, int>();

    /// <summary>
    /// A layout gallery's pick (the master at PresetGroupItem, its layout at PresetIndexItem): a new slide after the working
    /// slide (isInsert) or the working slide takes that layout; false for a layout the master does not hold.
    /// </summary>
    internal bool SetPageLayout(TalretecParameterSet set, bool isInsert)
    {
      int layout = set != null && set.ItemExist(PresetGroupItem) && set.ItemExist(PresetIndexItem) ? set.GetUInt(PresetIndexItem) : -1;
      if (layout < 0 || layout >= GetSlideLayoutCount(set.GetUInt(PresetGroupItem)))
        return false;
      if (isInsert)
        InsertPage(m_WorkingPage + 1);
      string guid = m_Pages[m_WorkingPage];
      m_PageLayouts[guid] = layout;
      m_IsModified = true;
      NotifyViews(view => view.NotifyChangePageProperty(guid, 0));
      return true;
    }

    /// <summary>The place of the working slide's layout among the layouts of the master at masterIndex; -1 without a working slide or for another master.</summary>
    public int GetLayoutIndexAtWorkingPage(int masterIndex)
    {
      string guid = GetSlidePageGUID(m_WorkingPage);
      int layout;
      if (guid == null || masterIndex < 0 || masterIndex >= GetSlideMasterCount())
        return -1;
      return m_PageLayouts.TryGetValue(guid, out layout) ? layout : 0;
    }
    /// <summary>The name of the working slide's layout; empty without a working slide.</summary>
    public string GetLayoutNameAtWorkingPage() { int layout = GetLayoutIndexAtWorkingPage(0); return layout >= 0 ? MasterLayouts()[layout] : string.Empty; }

    /// <summary>One slide master for a document, none without one.</summary>
    public int GetSlideMasterCount() { return m_IsAttached ? 1 : 0; }
    /// <summary>The masters' names: the document's theme's.</summary>
    public List<string> GetSlideMasterNames() { return m_IsAttached ? new List<string> { m_ThemeName } : new List<string>(); }
    public string GetSlideMasterName() { return m_IsAttached ? m_ThemeName : string.Empty; }
    /// <summary>The number of layouts of the master at index.</summary>
    public int GetSlideLayoutCount(int index) { return index >= 0 && index < GetSlideMasterCount() ? MasterLayouts().Count : 0; }
    public List<string> GetSlideLayoutNames(int index) { return new List<string>(MasterLayouts().Take(GetSlideLayoutCount(index))); }

    /// <summary>The GUID of the master at index; empty for none.</summary>
    internal string GetSlideMasterGUID(int index)
    {
      if (index < 0 || index >= GetSlideMasterCount())
        return string.Empty;
      MakeMaster();
      return m_MasterGuid;
    }

    /// <summary>The number of layouts of the master of masterGuid, 0 for another GUID.</summary>
    internal int GetSlideLayoutCount(string masterGuid) { return masterGuid == GetSlideMasterGUID(0) && masterGuid.Length > 0 ? MasterLayouts().Count : 0; }

    /// <summary>The GUID of the layout at index of the master of masterGuid; empty for none.</summary>
    internal string GetSlideLayoutGUID(string masterGuid, int index) { return index >= 0 && index < GetSlideLayoutCount(masterGuid) ? m_LayoutGuids[index] : string.Empty; }
  }
}
