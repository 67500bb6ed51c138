using Talretec.Foundation.Interface;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// Widget width and height values that are sizing modes rather than sizes.
    /// </summary>
    public static class SizeType
    {
        /// <summary>
        /// Fill the parent.
        /// </summary>
        public const int AutoWithParentSize = AttrType.s_Fill;

        /// <summary>
        /// Fit the content.
        /// </summary>
        public const int Autosize = AttrType.s_Fit;
    }
}
