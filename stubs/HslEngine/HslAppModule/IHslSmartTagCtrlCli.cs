// Stand-in for the presentation engine's managed face (HslAppModule): IHslSmartTagCtrlCli.
namespace HslAppModule
{
  public interface IHslSmartTagCtrlCli
  {
  }
}
