// Stand-in for the presentation engine's managed face (HslAppModule): HSL_VALUE_TYPE.
namespace HslAppModule
{
  public static class HSL_VALUE_TYPE
  {
    public const int HSL_VALUE_TYPE_UINT32 = 1;
    public const int HSL_VALUE_TYPE_INT32 = 2;
    public const int HSL_VALUE_TYPE_FLOAT = 3;
    public const int HSL_VALUE_TYPE_UINT64 = 4;
    public const int HSL_VALUE_TYPE_INT16 = 5;
  }
}
