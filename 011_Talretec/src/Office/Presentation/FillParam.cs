namespace Talretec.Office.Presentation
{
    /// <summary>
    /// Item ids and levels of the presentation fill set.
    /// </summary>
    public static class FillParam
    {
        public enum Id
        {
            TextureId = 0x3001
        }

        /// <summary>
        /// What a fill item applies to; given where the item's type goes.
        /// </summary>
        public enum Level
        {
            Fill = 1
        }
    }
}
