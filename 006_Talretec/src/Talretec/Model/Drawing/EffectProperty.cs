/*
 * Effect kinds and blend modes, with the Effect interface reporting its kind. TypeConverter writes
 * eBlendType member names unchanged, so those names are the output values.
 */
using System;

using Talretec.Base.Type;

namespace Talretec.Model.Drawing
{
  public enum eEffectType
  {
    alphaModFix,
    biLevel,
    clrChange,
    duotone,
    grayscl,
    lum,
    fillOverlay,
    innerShdw,
    outerShdw,
    reflection,
    glow,
    softEdge,
    alphaBiLevel,
    alphaCeiling,
    alphaFloor,
    alphaInv,
    alphaMod,
    alphaRepl,
    blur,
    clrRepl,
    hsl,
    tint,
    prstShdw,
    none
  }

  public enum eBlendType
  {
    darken,
    lighten,
    mult,
    over,
    screen,
    normal
  }

  public interface Effect
  {
    eEffectType Type { get;}
  }
}
