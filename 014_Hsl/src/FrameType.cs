namespace Hsl
{
    /// <summary>
    /// Frame-level action and set numbers: FrameSlideshowType is the action that quits the
    /// running show (command QuitRunShow, 34501), FrameAnimation the action the animation list
    /// runs (command AnimationList, 34370), FrameAddon the animation parameter set (12327, the
    /// set of the animation dialogs) in which the selected shape's animation is read.
    /// </summary>
    public enum FrameType
    {
        FrameAddon = 12327,
        FrameAnimation = 34370,
        FrameSlideshowType = 34501,
    }
}
