/*
 * Turns model values into the attribute text written by the drawing writers. Most enum overloads
 * return the member name unchanged, so renaming a member changes the XML. The switch-based
 * overloads cover names the enum spells differently and the format scheme, which maps to numbers.
 */
using System;

using Talretec.Model.Drawing;

namespace Talretec.Filter.Drawing
{
  public static class TypeConverter
  {
    /// <summary>
    /// Lowercase literals, as XML booleans expect; bool.ToString would give True or False.
    /// </summary>
    public static string ToString(bool val)
    {
      return val == true ? "true" : "false";
    }

    public static string ToString(eBWMode val)
    {
      return val.ToString();
    }

    public static string ToString(int val)
    {
      return val.ToString();
    }

    public static string ToString(eShapeType val)
    {
      return val.ToString();
    }

    /// <summary>
    /// A null Variable yields null. A constant takes priority; only when it is absent is the guide
    /// name returned.
    /// </summary>
    public static string ToString(Variable val)
    {
      if (val == null)
        return null;

      return val.Constant != null ? val.Constant.ToString() : val.GuideName;
    }

    public static string ToString(eFillStyle val)
    {
      return val.ToString();
    }

    public static string ToString(eTileStyle val)
    {
      return val.ToString();
    }

    public static string ToString(eGradientStyle val)
    {
      return val.ToString();
    }

    public static string ToString(ePresetType val)
    {
      return val.ToString();
    }

    public static string ToString(eSchemeType val)
    {
      return val.ToString();
    }

    public static string ToString(byte r, byte g, byte b)
    {
      // Two hex digits per byte, as srgbClr's val requires: (10, 0, 255) gives "0A00FF".
      return String.Format("{0:X2}{1:X2}{2:X2}", r, g, b);
    }
    
    /// <summary>
    /// These two members carry a leading underscore and are written without it, for example
    /// _3dLight gives 3dLight; all others use the member name.
    /// </summary>
    public static string ToString(eSystemType val)
    {
      switch (val)
      {
        case eSystemType._3dDkShadow : return "3dDkShadow";
        case eSystemType._3dLight    : return "3dLight";
        default : return val.ToString();
      }
    }

    public static string ToString(eColorEffectType val)
    {
      return val.ToString();
    }

    public static string ToString(eHatchStyle val)
    {
      return val.ToString();
    }

    public static string ToString(eBlipState val)
    {
      return val.ToString();
    }

    /// <summary>
    /// Turns a zero-based index into a one-based relationship id: 0 gives rId1, 4 gives rId5.
    /// </summary>
    public static string ToRId(int rId)
    {
      return "rId" + (rId+1).ToString();
    }

    public static string ToString(eBlendType val)
    {
      return val.ToString();
    }

    /// <summary>
    /// The member inner is written as in; every other member uses its name.
    /// </summary>
    public static string ToString(ePenAlignStyle val)
    {
      switch (val)
      {
        case ePenAlignStyle.inner : return "in";
        default : return val.ToString();
      }
    }

    public static string ToString(eLineCapStyle val)
    {
      return val.ToString();
    }

    public static string ToString(eCompoundStyle val)
    {
      return val.ToString();
    }

    public static string ToString(eDashStyle val)
    {
      return val.ToString();
    }

    public static string ToString(eArrowStyle val)
    {
      return val.ToString();
    }

    public static string ToString(eArrowWidthStyle val)
    {
      return val.ToString();
    }

    public static string ToString(eRectAlign val)
    {
      return val.ToString();
    }

    /// <summary>
    /// Numeric style index: subtle, moderate and intense become 1 to 3, and the background variants
    /// become 1001 to 1003. none, and any value outside the switch, give 0.
    /// </summary>
    public static string ToString(eFormatSchemeType val)
    {
      switch (val)
      {
        case eFormatSchemeType.none     : return "0";
        case eFormatSchemeType.subtle   : return "1";
        case eFormatSchemeType.moderate : return "2";
        case eFormatSchemeType.intense  : return "3";

        case eFormatSchemeType.bgSubtle   : return "1001";
        case eFormatSchemeType.bgModerate : return "1002";
        case eFormatSchemeType.bgIntense  : return "1003";
      }

      return "0";
    }

    public static string ToString(eFontSchemeType val)
    {
      return val.ToString();
    }

    public static string ToString(eDefaultType val)
    {
      return val.ToString();
    }

    public static string ToString(eColorSchemeType val)
    {
      return val.ToString();
    }
  }
}
