/*
 * Line style enums for compound lines, dashes, arrowheads and arrow widths. TypeConverter writes
 * each member's name unchanged, so the names are the XML attribute values.
 */
namespace Talretec.Model.Drawing
{
  public enum eCompoundStyle
  {
    sng,
    dbl,
    thickThin,
    thinThick,
    tri
  }

  public enum eDashStyle
  {
    solid,
    sysDot,
    sysDash,
    dash,
    dashDot,
    lgDash,
    lgDashDot,
    lgDashDotDot,
    dot,
    sysDashDot,
    sysDashDotDot
  }

  public enum eArrowStyle
  {
    none,
    triangle,
    arrow,
    stealth,
    diamond,
    oval
  }

  public enum eArrowWidthStyle
  {
    lg,
    med,
    sm
  }
}
