// Stand-in for the presentation engine's managed face (HslAppModule): IHslAppSiteCli.
namespace HslAppModule
{
  public interface IHslAppSiteCli
  {
  }
}
