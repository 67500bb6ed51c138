// Stand-in for the presentation engine's managed face (HslAppModule): IHslRecordShowSiteCli.
namespace HslAppModule
{
  public interface IHslRecordShowSiteCli
  {
  }
}
