namespace Talretec.Office
{
    /// <summary>
    /// Constants shared by the office programs.
    /// </summary>
    public static class OfficeDef
    {
        /// <summary>
        /// English Metric Units per inch; a logical unit of this many dots per inch is the EMU itself.
        /// </summary>
        public const int EMU_PER_INCH = 914400;
    }
}
