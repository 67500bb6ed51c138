namespace Talretec.Controls
{
    /// <summary>
    /// Measurement unit of spin values; stored as its number in the recent-info ini.
    /// </summary>
    public enum UnitType
    {
        None,
        Milimeter,
        Centimeter,
        Inch,
        Pica,
        Pixel,
        Point,
        Geup,
        Angle,
        Percentage,
        Second,
        Character,
        Twip,
        Line,
        Time
    }
}
