// Stand-in for the presentation engine's managed face (HslAppModule): IHslPresenterSiteCli.
namespace HslAppModule
{
  public interface IHslPresenterSiteCli
  {
  }
}
