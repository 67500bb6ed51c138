// Stand-in for the engine's transition options: the options (attributes) each transition offers,
// as the Transition tab's option updaters picture and name them (TransitionOptionListUpdater,
// the clock and colour panels), and the option each slide's transition keeps, in memory.
using System.Collections.Generic;
using System.Linq;

namespace HslAppModule
{
  public partial class HslFrameProxy
  {
    /// <summary>Attribute types: no options, options each pictured and named (TransitionOptionListUpdater's default), options numbered 1 to 10 (the clock lists), a colour (the colour panel).</summary>
    private const int OptionsNone = 0, OptionsPictured = 1, OptionsNumbered = 8, OptionsColor = 10;

    /// <summary>
    /// The pictured options of each transition that has some, as TransitionOptionListUpdater.GetDirectionImage
    /// pictures them (attribute numbers as its AttributeSubType counts them: 1-8 the directions,
    /// 9-10 in and out, 11-12 horizontal and vertical, 13-15 colour, sepia and grey, 16-17 the
    /// rotations, then curtains, scales, pivots, soft and black appearances and ripples).
    /// </summary>
    private static readonly Dictionary<int, int[]> s_TransitionOptions = new Dictionary<int, int[]>
    {
      { 1, Range(1, 8) }, { 2, Range(1, 8) }, { 3, Range(1, 8) }, { 4, Range(1, 8) }, { 5, Range(1, 8) }, { 10, Range(1, 8) },
      { 4101, Range(1, 8) }, { 4103, Range(1, 8) }, { 4104, Range(1, 8) }, { 4105, Range(1, 8) }, { 4110, Range(1, 8) }, { 4111, Range(1, 8) }, { 4112, Range(1, 8) },
      { 4102, Range(1, 4) }, { 4108, Range(1, 4) }, { 4143, Range(1, 4) },
      { 6, Range(11, 2) }, { 17, Range(11, 2) }, { 18, Range(11, 2) }, { 19, Range(11, 2) },
      { 7, Range(9, 2) }, { 8, Range(9, 2) }, { 9, Range(9, 2) }, { 24, Range(9, 2) },
      { 11, Range(5, 4) }, { 4098, Range(29, 4) }, { 4099, Range(16, 2) }, { 4100, Range(33, 8) }, { 4106, Range(1, 2) }, { 4136, Range(1, 2) },
      { 4113, Range(13, 3) }, { 4114, Range(18, 6) }, { 4141, Range(41, 4) }, { 4142, Range(45, 5) },
    };

    /// <summary>The clock transitions (clockwise 22, counter-clockwise 4140), numbered 1 to 10; the colour transition 4116.</summary>
    private static readonly int[] s_NumberedTransitions = { 22, 4140 };
    private const int ColorTransition = 4116;

    private static int[] Range(int first, int count) { return Enumerable.Range(first, count).ToArray(); }

    /// <summary>The option each slide's transition was given, by page GUID (a transition without one has its first option).</summary>
    private readonly Dictionary<string, int> m_TransitionDirections = new Dictionary<string, int>();

    public int GetAttributeType(int transitionID)
    {
      if (s_TransitionOptions.ContainsKey(transitionID))
        return OptionsPictured;
      if (s_NumberedTransitions.Contains(transitionID))
        return OptionsNumbered;
      return transitionID == ColorTransition ? OptionsColor : OptionsNone;
    }

    public int GetAttributeCount(int transitionID) { int[] options; return s_TransitionOptions.TryGetValue(transitionID, out options) ? options.Length : 0; }
    public int GetAttributeID(int transitionID, int index) { int[] options; return s_TransitionOptions.TryGetValue(transitionID, out options) && index >= 0 && index < options.Length ? options[index] : 0; }
    /// <summary>A transition's option as a direction and back: the stand-in numbers a direction as its attribute.</summary>
    public int ConvertAttToDir(int transitionID, int attributeID) { return attributeID; }
    public int ConvertDirToAtt(int transitionID, int dir) { return dir; }

    /// <summary>The working slide's transition option: the one picked, else its transition's first (1 for a numbered one), 0 for none.</summary>
    public int GetTransitionDirection()
    {
      string guid = GetSlidePageGUID(m_WorkingPage);
      int direction;
      if (guid != null && m_TransitionDirections.TryGetValue(guid, out direction))
        return direction;
      int transitionID = GetTransitionID();
      return GetAttributeCount(transitionID) > 0 ? GetAttributeID(transitionID, 0) : GetAttributeType(transitionID) == OptionsNumbered ? 1 : 0;
    }

    /// <summary>
    /// Gives the working slide transitionID with the option direction (one of its pictured options,
    /// 1 to 10 for a numbered one; kept as given for another); false for an option it lacks.
    /// </summary>
    internal bool SetTransitionOption(int transitionID, int direction)
    {
      int type = GetAttributeType(transitionID);
      if (type == OptionsPictured && !s_TransitionOptions[transitionID].Contains(direction) || type == OptionsNumbered && (direction < 1 || direction > 10) || !SetTransition(transitionID))
        return false;
      m_TransitionDirections[GetSlidePageGUID(m_WorkingPage)] = direction;
      return true;
    }
  }
}
