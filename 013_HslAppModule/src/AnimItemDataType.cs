/*
 * A plain record of one animation item's settings: ids, name and contents, start and end times,
 * line positions, link target, repeat count, text delay, UI state and an enable flag. It has no
 * behaviour; whoever builds it sets the fields, and any field left unset keeps its default of 0,
 * false or null.
 */
namespace HslAppModule
{
  /// <summary>
  /// Summary description for AnimItemDataType.
  /// </summary>
  public class AnimItemDataType
  {
    #region public variables
    public uint TimenodeID;
    public uint PresetClass;
    public uint PresetID;
    public uint PresetSubtype;
    public uint AnimationID;
    public int CommandType;
    public string Name;
    public string Contents;
    public uint NodeType;
    public bool IsIndefiniteTime;
    public double StartTime;
    public double EndTime;
    public double MinLinePos;
    public double MaxLinePos;
    public bool IsLinkTarget;
    public string LinkTargetName;
    public string LinkTargetContents;
    public bool IsNextClick;
    public bool IsNextSlide;
    /// <summary>
    /// RepeatCount sits beside IsIndefiniteRepeatCount, but the class does not tie the two
    /// together; readers decide which one wins.
    /// </summary>
    public bool IsIndefiniteRepeatCount;
    public uint RepeatCount;
    public uint ItemUIState;
    public uint GroupID;
    public bool HasChild;
    public uint SlideType;
    public uint TextDelayType;
    public uint TextDelay;
    public bool TextIsAbsoluteDelay;
    public bool IsEnable;
    #endregion
  }
}
