// Stand-in for the presentation engine's managed face (HslAppModule): HslAxAttrItemType.
namespace HslAppModule
{
  public enum HslAxAttrItemType
  {
    Uri = 0,
    ActiveX = 1,
    Number = 2,
    Float = 3,
    Bool = 4,
    String = 5,
    Enum = 6,
    Color = 7,
  }
}
