// Stand-in for the presentation engine's managed face (HslAppModule): IHslViewZoomSiteCli, the
// thumbnail view (HslThumbnailView, HslThumbnailMasterLayoutView) whose thumbnails the engine
// zooms (a factor, 1 for the thumbnails' own size).
namespace HslAppModule
{
  public interface IHslViewZoomSiteCli
  {
    float GetZoom();
    void SetRatioZoom(float zoom);
  }
}
