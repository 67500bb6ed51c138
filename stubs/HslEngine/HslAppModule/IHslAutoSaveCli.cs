// Stand-in for the presentation engine's managed face (HslAppModule): IHslAutoSaveCli.
namespace HslAppModule
{
  public interface IHslAutoSaveCli
  {
  }
}
