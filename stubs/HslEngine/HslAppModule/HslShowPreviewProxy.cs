// Stand-in for the engine's show-preview proxy (HslAppModule.HslShowPreviewProxy): the slide list
// beside a running show, read from the frame's in-memory document.
namespace HslAppModule
{
  public partial class HslShowPreviewProxy : IHslUpdateThumbnailSiteCli
  {
    public HslShowPreviewProxy(HslFrameProxy frame)
    {
      Frame = frame;
    }

    public HslFrameProxy Frame { get; private set; }

    /// <summary>The slide the show is on: the frame's working slide.</summary>
    public int GetCurrentPageIndex() { return Frame != null ? Frame.GetSlidePageIndex() : -1; }
    public int GetPageCount() { return Frame != null ? Frame.GetSlidePageCount() : 0; }
    public string GetPageGUID(int i) { return Frame != null ? Frame.GetSlidePageGUID(i) : null; }
    public int GetPageIndex(string pageGuid) { return Frame != null ? Frame.GetSlidePageIndex(pageGuid) : -1; }

    // IHslUpdateThumbnailSiteCli
    public int GetMasterPageIndex(string pageGuid) { return -1; }
    public bool IsHideSlide(int pageIndex) { return Frame != null && Frame.IsSlideHide(pageIndex); }
    public bool IsAnimationTransition(int pageIndex) { return false; }
    public bool IsEditedSlide(int pageIndex) { return false; }
    public string GetAutoTransitionTime(int pageIndex) { return string.Empty; }
    public string GetThumbnailImagePath(int pageIndex) { return null; }
    public bool IsPreserveMaster(int pageIndex) { return false; }
  }
}
