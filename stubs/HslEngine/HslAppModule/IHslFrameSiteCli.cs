// Stand-in for the presentation engine's managed face (HslAppModule): IHslFrameSiteCli.
namespace HslAppModule
{
  public interface IHslFrameSiteCli
  {
  }
}
