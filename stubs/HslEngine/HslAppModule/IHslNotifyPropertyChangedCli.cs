// Stand-in for the presentation engine's managed face (HslAppModule): IHslNotifyPropertyChangedCli.
namespace HslAppModule
{
  public interface IHslNotifyPropertyChangedCli
  {
  }
}
