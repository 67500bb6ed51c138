/*
 * Enums for theme parts, mostly written by their member names. eDefaultType names become
 * objectDefaults child elements. eColorSchemeType names become clrScheme children, though
 * ThemeWriter emits only 12 of its 17 members. TypeConverter writes eFormatSchemeType as a number
 * instead.
 */
using System;

using Talretec.Base.Type;

namespace Talretec.Model.Drawing
{
  #region DefaultObject Type
  /// <summary>
  /// Declaration order here does not set output order; ThemeWriter writes spDef first.
  /// </summary>
  public enum eDefaultType
  {
    lnDef,
    spDef,
    txDef
  }
  #endregion

  #region Theme Type
  public enum eColorSchemeType
  {
    accent1,
    accent2,
    accent3,
    accent4,
    accent5,
    accent6,
    bg1,
    bg2,
    dk1,
    dk2,
    folHlink,
    hlink,
    lt1,
    lt2,
    phClr,
    tx1,
    tx2
  }

  public enum eColorEffectType
  {
    alpha,
    alphaMod,
    alphaOff,
    blue,
    blueMod,
    blueOff,
    green,
    greenMod,
    greenOff,
    lum,
    lumMod,
    lumOff,
    red,
    redMod,
    redOff,
    sat,
    satMod,
    satOff,
    shade,
    tint,
    hue,
    hueMod,
    hueOff,
    comp,
    gamma,
    gray,
    inv,
    invGamma
  }

  public enum eFillStyle
  {
    norm,
    darken,
    darkenLess,
    lighten,
    lightenLess,
    none
  }

  public enum eFontSchemeType
  {
    major,
    minor,
    none
  }

  public enum eFormatSchemeType
  {
    none,
    subtle,
    moderate,
    intense,
    bgSubtle,
    bgModerate,
    bgIntense
  }
  #endregion
}
