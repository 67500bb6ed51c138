/*
 * Brush kinds, gradient styles and blip states, plus the Brush interface exposing its kind;
 * TypeConverter writes gradient and blip names verbatim.
 */
using System;

using Talretec.Base.Type;

namespace Talretec.Model.Drawing
{
  public enum eBrushType
  {
    group,
    empty,
    solid,
    hatch,
    gradient,
    image,
  }

  public enum eGradientStyle
  {
    linear,
    circle,
    rect,
    shape
  }

  public enum eBlipState
  {
    email,
    hqprint,
    none,
    print,
    screen
  }

  public interface Brush
  {
    eBrushType Type { get;}
  }
}
