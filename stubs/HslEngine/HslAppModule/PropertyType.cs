// Stand-in for the presentation engine's managed face (HslAppModule): PropertyType.
namespace HslAppModule
{
  public enum PropertyType
  {
    Bool = 0,
    Pointer = 1,
    Integer = 2,
    UnsignedInteger = 3,
  }
}
