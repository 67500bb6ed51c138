using System;

namespace Talretec.Model.Drawing
{
  /// <summary>
  /// Path commands; the writer turns start, line, arc and bezier into the DrawingML elements
  /// moveTo, lnTo, arcTo and cubicBezTo.
  /// </summary>
  public enum eSegmentType
  {
    unknown,
    start,
    line,
    arc,
    quadBezTo,
    bezier,
    close,
  }

  /// <summary>
  /// Which of these members carry a value depends on Type.
  /// </summary>
  public interface Segment
  {
    eSegmentType Type { get;}

    Position Pos { get;}
    Position Cp1 { get;}
    Position Cp2 { get;}
    Position Last { get;}
    Variable Width { get;}
    Variable Height { get;}

    Variable StartAngle { get;}
    Variable SwingAngle { get;}
  }
}
