using System;

namespace Talretec.Model.Drawing
{
  /// <summary>
  /// Path commands. The members other than unknown match DrawingML path element names.
  /// </summary>
  public enum eSegmentType
  {
    unknown,
    moveTo,
    lnTo,
    arcTo,
    quadBezTo,
    cubicBezTo,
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
