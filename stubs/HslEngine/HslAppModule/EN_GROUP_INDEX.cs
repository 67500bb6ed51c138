// Stand-in for the presentation engine's managed face (HslAppModule): EN_GROUP_INDEX.
namespace HslAppModule
{
  public static class EN_GROUP_INDEX
  {
    public const int Theme_Current = 1;
    public const int Theme_User = 2;
    public const int Theme_Default = 3;
    public const int ColorSchema_Plugin = 4;
    public const int ColorSchema_Default = 5;
  }
}
