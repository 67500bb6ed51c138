// Stand-in for the presentation engine's managed face (HslAppModule): IHslViewSiteCli.
namespace HslAppModule
{
  public interface IHslViewSiteCli
  {
  }
}
