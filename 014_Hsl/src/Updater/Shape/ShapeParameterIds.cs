/*
 * Groups integer ids into static classes of constants and one nested enum, so shape updaters can
 * name parameter items and sets by constant instead of by raw number. Numbering restarts at 1 in
 * almost every class, so the same value stands for different things in different classes. An id
 * only has meaning together with the class it comes from, or the parameter set it is used with.
 */
namespace Hsl.Updater.Shape
{
  // Item and set ids of the shape parameter sets that the shape updaters read from the engine:
  // fill and line attributes, shadow, reflection, soft edge and glow effects, line style.

  public static class AttrID
  {
    /// <summary>
    /// Values 1 through 15 are distinct within AttrID but not ordered by group, so fill, line and
    /// brush ids are interleaved.
    /// </summary>
    public const int Shape_EX_FillFormat = 1;
    public const int EX_FillFormat_Background = 2;
    public const int LineBrush_LineDash = 3;
    public const int LineBrush_Width = 4;
    public const int LineBrush_EndLineStyle = 5;
    public const int LineBrush_JoinStyle = 6;
    public const int LineBrush_CmpdLineStyle = 7;
    public const int EX_FillFormat_Line = 8;
    public const int Shape_ImgDrawManager = 9;
    public const int EX_FillFormat_Line_BrushParamSet = 10;
    public const int LineBrush_Type = 11;
    public const int EX_FillFormat_BrushParamSet = 12;
    public const int FillBrush_Background = 13;
    public const int LineBrush_Background = 14;
    public const int LineBrush_Gradient = 15;
  }

  /// <summary>
  /// Item ids run from 1 to 16 across the shadow, reflection, soft edge and glow groups, so each
  /// value is unique over all four effect sets named in ParameterSetID.
  /// </summary>
  public static class PARAEFFAMT
  {
    public const int PARAEFFAMT_SHADOWEFF_PRESETHADOW = 1;
    public const int PARAEFFAMT_SHADOWEFF_COLOR = 2;
    public const int PARAEFFAMT_SHADOWEFF_TRANSPARENCY = 3;
    public const int PARAEFFAMT_SHADOWEFF_BLUR = 4;
    public const int PARAEFFAMT_SHADOWEFF_SIZE = 5;
    public const int PARAEFFAMT_SHADOWEFF_DISTANCE = 6;
    public const int PARAEFFAMT_SHADOWEFF_ANGLE = 7;
    public const int PARAEFFAMT_ReflectionEFF_STARTA = 8;
    public const int PARAEFFAMT_ReflectionEFF_ENDA = 9;
    public const int PARAEFFAMT_ReflectionEFF_ENDPOS = 10;
    public const int PARAEFFAMT_ReflectionEFF_DISTANCE = 11;
    public const int PARAEFFAMT_ReflectionEFF_BLURRAD = 12;
    public const int PARAEFFAMT_SOFTEDEFF_RAD = 13;
    public const int PARAEFFAMT_GLOWEFF_COLOR = 14;
    public const int PARAEFFAMT_GLOWEFF_ALPHA = 15;
    public const int PARAEFFAMT_GLOWEFF_SIZE = 16;
  }

  /// <summary>
  /// These set ids overlap numerically with the item ids above, so a set id and an item id cannot
  /// be told apart by value alone.
  /// </summary>
  public static class ParameterSetID
  {
    public const int MMPS_SHADOWEFF = 1;
    public const int MMPS_ReflectionEFF = 2;
    public const int MMPS_SOFTEDGEEFF = 3;
    public const int MMPS_GLOWEFF = 4;
  }

  public static class AUTOSHPPAMT
  {
    public const int AUTOSHPPAMT_LINE_STYLE = 1;
    public const int AUTOSHPPAMT_LINE_WIDTH = 2;
    public const int AUTOSHPPMT_LINE_CAP = 3;
    public const int AUTOSHPPMT_LINE_JOIN = 4;
    public const int AUTOSHPPAMT_LINE_COMPOUND = 5;
    public const int AUTOSHPPAMT_LINE_BEGIN_ARROWHEAD = 6;
    public const int AUTOSHPPAMT_LINE_BEGIN_SIZE = 7;
    public const int AUTOSHPPAMT_LINE_END_ARROWHEAD = 8;
    public const int AUTOSHPPAMT_LINE_END_SIZE = 9;
  }

  public static class CAUTOSHPMirror
  {
    /// <summary>
    /// Unlike the other groups, these values start at 0, so default(AUTOSHPFMTYPE) is
    /// ATT_BRUSH_PATTERN rather than an unset marker.
    /// </summary>
    public enum AUTOSHPFMTYPE
    {
      ATT_BRUSH_PATTERN = 0,
      ATT_BRUSH_SINGLE = 1,
      ATT_BRUSH_NOTDEFINED = 2,
      ATT_BRUSH_NONE = 3,
    }
  }

  public static class PenBrushType
  {
    public const int PenBrushType_StartTriangle = 1;
    public const int PenBrushType_EndTriangle = 2;
  }

  public static class Department
  {
    public const int FILL_TAB = 1;
    public const int LINE_TAB = 2;
  }
}

