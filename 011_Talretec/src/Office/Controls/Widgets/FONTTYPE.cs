namespace Talretec.Office.Controls.Widgets
{
    /// <summary>
    /// Font type icon indexes: the four outline formats, the same four as vector fonts (VECTOR plus
    /// the format), and the old bitmap fonts.
    /// </summary>
    public enum FONTTYPE
    {
        TTF = 0,
        OTF = 1,
        TYPE1 = 2,
        ETC = 3,
        VECTOR = 4,
        OLD = 8
    }
}
