// Stand-in for the presentation engine's managed face (HslAppModule): IHslViewUpdateCli.
namespace HslAppModule
{
  public interface IHslViewUpdateCli
  {
  }
}
