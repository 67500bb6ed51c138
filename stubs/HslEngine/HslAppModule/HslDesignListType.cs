// Stand-in for the presentation engine's managed face (HslAppModule): HslDesignListType.
namespace HslAppModule
{
  public enum HslDesignListType
  {
    User = 0,
    Default = 1,
  }
}
