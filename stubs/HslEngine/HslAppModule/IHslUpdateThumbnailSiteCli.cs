// Stand-in for the engine's callback interface through which it asks a thumbnail view about its pages.
namespace HslAppModule
{
  public interface IHslUpdateThumbnailSiteCli
  {
    int GetMasterPageIndex(string pageGuid);
    bool IsHideSlide(int pageIndex);
    bool IsAnimationTransition(int pageIndex);
    bool IsEditedSlide(int pageIndex);
    string GetAutoTransitionTime(int pageIndex);
    string GetThumbnailImagePath(int pageIndex);
    bool IsPreserveMaster(int pageIndex);
  }
}
