namespace Talretec.Foundation.Type
{
    /// <summary>
    /// Which line spacing the equation engine reports beside its value: the spacing rule itself
    /// (a multiple of a line, in 1/240 of a line), the space before or the space after the
    /// paragraph.
    /// </summary>
    public enum ST_LineSpacing
    {
        Frontback = 0,
        Frontbefore = 1,
        Frontafter = 2
    }
}
