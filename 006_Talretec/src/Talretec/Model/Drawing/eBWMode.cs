/*
 * Black-and-white display modes; TypeConverter writes each member's name as is.
 */
namespace Talretec.Model.Drawing
{
  public enum eBWMode
  {
    auto,
    gray,
    ltGray,
    invGray,
    grayWhite,
    blackGray,
    blackWhite,
    black,
    white,
    hidden,
    clr
  }
}
