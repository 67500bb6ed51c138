// Stand-in for the presentation engine's managed face (HslAppModule): IHslViewUpdateCli, through
// which the engine asks a view to show another working slide.
namespace HslAppModule
{
  public interface IHslViewUpdateCli
  {
    void UpdateChangePage(bool isReDraw);
  }
}
