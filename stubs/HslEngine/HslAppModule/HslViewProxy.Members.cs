// Stand-in for the engine's view proxy members 014 calls: the pages and sections of the frame's document, and the view state (zoom, selection) kept in memory.
namespace HslAppModule
{
  public partial class HslViewProxy : IHslUpdateThumbnailSiteCli
  {
    // IHslUpdateThumbnailSiteCli: the stand-in's pages carry hidden flags, transitions and
    // effects, but no master links, edits or rendered images.
    public int GetMasterPageIndex(string pageGuid) { return -1; }
    public bool IsHideSlide(int pageIndex) { return Frame != null && Frame.IsSlideHide(pageIndex); }
    public bool IsAnimationTransition(int pageIndex) { return Frame != null && Frame.HasTransitionOrEffect(pageIndex); }
    public bool IsEditedSlide(int pageIndex) { return false; }
    public string GetAutoTransitionTime(int pageIndex) { return string.Empty; }
    public string GetThumbnailImagePath(int pageIndex) { return StandInState.Get<string>(this, "ThumbnailImagePath", pageIndex); }
    public bool IsPreserveMaster(int pageIndex) { return false; }

    /// <summary>A slide picked in the thumbnails becomes the working slide (the stand-in keeps no multiple selection).</summary>
    public void AddSelectPage(int p0, string pageGuid) { if (Frame != null) Frame.SetWorkingPage(Frame.GetSlidePageIndex(pageGuid)); }
    public void Dispose() { Destroy(); }
    public void ExecuteAnimationIcon(int pageIndex) { }
    public HslThumbnailInsertCursor GetInsertCursor() { return StandInState.Get<HslThumbnailInsertCursor>(this, "InsertCursor"); }
    public int GetPageCount() { return Frame != null ? Frame.GetSlidePageCount() : 0; }
    public string GetPageGUID(int ix) { return Frame != null ? Frame.GetSlidePageGUID(ix) : null; }
    public int GetPageIndex(string pageGUID) { return Frame != null ? Frame.GetSlidePageIndex(pageGUID) : -1; }
    public double GetPageSizeRatio() { return Frame != null ? Frame.GetPageSizeRatio() : 16d / 9d; }
    /// <summary>The size a slide's thumbnail is made at, the zoom's base: 160 pixels wide, of the slide's shape.</summary>
    public System.Windows.Size GetRenderThumbnailSize() { return StandInState.GetOr(this, "RenderThumbnailSize", new System.Windows.Size(160, 160 / GetPageSizeRatio())); }
    /// <summary>The slides picked in the thumbnails: the working slide, where AddSelectPage puts a pick; none without a document.</summary>
    public System.Collections.Generic.List<int> GetSelectPageIndexs() { int index = GetWorkingPageIndex(); return index >= 0 ? new System.Collections.Generic.List<int> { index } : new System.Collections.Generic.List<int>(); }
    /// <summary>The section picked in the thumbnails, -1 when a slide is picked instead.</summary>
    public int GetSelectSlideSectionIndex() { return Frame != null ? Frame.SelectedSection : -1; }
    /// <summary>The document's slide masters and their layouts (HslFrameProxy keeps them), as the slide master view's thumbnail tree reads them.</summary>
    public int GetSlideLayoutCount(string masterGuid) { return Frame != null ? Frame.GetSlideLayoutCount(masterGuid) : 0; }
    public string GetSlideLayoutGUID(string pageGUID, int index) { return Frame != null ? Frame.GetSlideLayoutGUID(pageGUID, index) : string.Empty; }
    public int GetSlideMasterCount() { return Frame != null ? Frame.GetSlideMasterCount() : 0; }
    public string GetSlideMasterGUID(int i) { return Frame != null ? Frame.GetSlideMasterGUID(i) : string.Empty; }
    /// <summary>The document's sections (HslFrameProxy keeps them).</summary>
    public HslSlideSection GetSlideSection(int i) { return Frame != null ? Frame.GetSection(i) : null; }
    public HslSlideSection GetSlideSection(string sectionGuid) { return Frame != null ? Frame.GetSection(sectionGuid) : null; }
    public int GetSlideSectionCount() { return Frame != null ? Frame.GetSectionCount() : 0; }
    /// <summary>Number shown on the first slide (slides are numbered from 1).</summary>
    public int GetStartPageIndex() { return StandInState.GetOr(this, "StartPageIndex", 1); }
    public string GetThumbnailTooltip(int index) { return StandInState.Get<string>(this, "ThumbnailTooltip", index); }
    public int GetViewID() { return m_ViewStyle; }
    public int GetWorkingPageIndex() { return Frame != null ? Frame.GetSlidePageIndex() : -1; }
    public bool IsAllSelectSlideSection() { return StandInState.Get<bool>(this, "AllSelectSlideSection"); }
    public bool IsDelayLoad(int index) { return StandInState.Get<bool>(this, "DelayLoad", index); }
    public bool IsMouseOver(System.Windows.Point pt) { return StandInState.Get<bool>(this, "MouseOver", pt); }
    public bool OnKeyEvent(int p0, bool p1, bool p2) { return default(bool); }
    public bool OnKeyUpEvent(int p0) { return default(bool); }
    public void SelectSlideSection(int sectionIndex) { if (Frame != null) Frame.SelectedSection = sectionIndex; }
    public void Serialize(bool isSave) { }
    /// <summary>The view takes the focus: it becomes the frame's active view (HslFrameProxy.GetActiveViewStyle), which the zoom actions zoom.</summary>
    public void SetFocus() { if (Frame != null) StandInState.Set(Frame, "ActiveViewStyle", m_ViewStyle); }
    public void SetInsertCursor(int sectionIndex, int thumbnailIndex, bool isValid) { StandInState.Set(this, "InsertCursor", sectionIndex, thumbnailIndex, isValid); }
    public void SetNotifyPropertyChanged(IHslNotifyPropertyChangedCli notifyPropertyChanged) { StandInState.Set(this, "NotifyPropertyChanged", notifyPropertyChanged); }
    public void SetSlideSectionExpanded(int sectionIndex, bool isExpanded) { if (Frame != null) Frame.SetSectionExpanded(sectionIndex, isExpanded); }
    public void SetViewScroll(IHslViewScrollSiteCli viewScroll) { StandInState.Set(this, "ViewScroll", viewScroll); }
    public void SetViewUpdate(IHslViewUpdateCli viewUpdate) { StandInState.Set(this, "ViewUpdate", viewUpdate); }
    public void SetViewZoomSite(IHslViewZoomSiteCli viewZoomSite) { StandInState.Set(this, "ViewZoomSite", viewZoomSite); }
    public void SetVisible(bool visible) { StandInState.Set(this, "Visible", visible); }
    public void UpdateViewSize() { }
  }
}
