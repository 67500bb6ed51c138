// Stand-in for the presentation engine's managed face (HslAppModule): IHslRulerUpdateCli.
namespace HslAppModule
{
  public interface IHslRulerUpdateCli
  {
  }
}
