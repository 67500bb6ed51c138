// Stand-in for the office model's animation property items (OfficeModel.PropertyEnumCommonAnimation):
// the items of an animation's option set the animation updaters read.
namespace OfficeModel
{
  public static class PropertyEnumCommonAnimation
  {
    /// <summary>Whether the shape is visible when the animation begins (unsigned, 0/1).</summary>
    public const int BeginVisible = 0x7201;
    /// <summary>Whether the animation waits for a click (unsigned, 0/1).</summary>
    public const int ClickToBegin = 0x7202;
    /// <summary>The end colour of a colour change (a colour set).</summary>
    public const int DiamondEndColor = 0x7203;
  }
}
