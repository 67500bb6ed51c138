// Stand-in for the presentation engine's managed face (HslAppModule): IHslViewZoomSiteCli.
namespace HslAppModule
{
  public interface IHslViewZoomSiteCli
  {
  }
}
