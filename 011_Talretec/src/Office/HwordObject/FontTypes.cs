namespace Talretec.Office.HwordObject
{
    /// <summary>
    /// Entries of the font dialog's character spacing combo: normal, expanded, condensed (stored
    /// negative).
    /// </summary>
    public enum FontSpacingType
    {
        Basic = 0,
        Expand = 1,
        Compress = 2
    }

    /// <summary>
    /// Entries of the font dialog's position combo: normal, raised, lowered.
    /// </summary>
    public enum FontPositionType
    {
        Basic = 0,
        Up = 1,
        Down = 2
    }
}
