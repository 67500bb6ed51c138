namespace Talretec.Office.Util
{
    /// <summary>
    /// String helpers of the office model and filters.
    /// </summary>
    public static class StringUtil
    {
        public static bool IsNullOrEmpty(string value)
        {
            return string.IsNullOrEmpty(value);
        }

        /// <summary>
        /// The string without its first <paramref name="count"/> characters: TrimLeft(".png", 1)
        /// is "png". A shorter string gives "", a null one stays null.
        /// </summary>
        public static string TrimLeft(string value, int count)
        {
            if (value == null || count <= 0)
            {
                return value;
            }

            return count >= value.Length ? string.Empty : value.Substring(count);
        }
    }
}
