namespace Talretec.Controls.Native
{
    /// <summary>
    /// Colour channel a colour slider edits.
    /// </summary>
    public enum SliderType
    {
        Red,
        Green,
        Blue,
        Alpha,
        Hue,
        Saturation,
        Luminance
    }
}
