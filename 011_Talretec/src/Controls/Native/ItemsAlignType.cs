namespace Talretec.Controls.Native
{
    /// <summary>
    /// How a row of items is aligned in its panel.
    /// </summary>
    public enum ItemsAlignType
    {
        Default,
        Left,
        Fill,
        Right
    }
}
