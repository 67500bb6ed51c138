namespace Talretec.Office.Presentation
{
    // Item ids of presentation parameter sets only the presentation program fills (beside 011's
    // FillParam, in the same numbering scheme).

    /// <summary>
    /// Item ids and levels of the line (outline) set.
    /// </summary>
    public static class LineParam
    {
        public enum Id
        {
            /// <summary>Line width in points (float).</summary>
            Width = 0x3101,
        }

        /// <summary>
        /// What a line item applies to; given where the item's type goes.
        /// </summary>
        public enum Level
        {
            Line = 2,
        }
    }

    /// <summary>
    /// Item ids of the photo album set: the title and the message shown on the album's first
    /// slide.
    /// </summary>
    public static class AlbumParam
    {
        public enum Id
        {
            Title = 0x3201,
            Message = 0x3202,
        }
    }
}
