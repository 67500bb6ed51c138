// Stand-in for the presentation engine's managed face (HslAppModule): IHslAppSiteCli, the program
// (HslApp) the engine asks for a frame when it makes or opens a document.
namespace HslAppModule
{
  public interface IHslAppSiteCli
  {
    HslFrameProxy CreateFrame(bool isShow, bool isNewDoc);
  }
}
