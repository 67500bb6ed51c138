using System;
using Hsl.Controls.ViewModel;

namespace Lannelia.Controls.Widget
{
    /// <summary>
    /// An indent marker of a ruler being moved or set: which one and its position on the ruler.
    /// </summary>
    public class LanneliaChangeIndentEventArgs : EventArgs
    {
        public IndentType IndentType { get; set; }
        public double Position { get; set; }
        /// <summary>
        /// Set by the host's handler when it takes the change on; left false, the ruler drops it.
        /// </summary>
        public bool Handled { get; set; }
    }

    /// <summary>
    /// The standard (default) tab of a ruler being moved or set. Index is the standard tab's
    /// place, -1 when none is hit.
    /// </summary>
    public class LanneliaChangeStandardTabEventArgs : EventArgs
    {
        public int Index { get; set; } = -1;
        public double Position { get; set; }
        public bool Handled { get; set; }
    }

    /// <summary>
    /// A user tab stop clicked, inserted or moved: its kind, position and index in the ruler's
    /// user tabs (-1 for a new one).
    /// </summary>
    public class LanneliaChangeUserTabEventArgs : EventArgs
    {
        public UserTabType UserTabType { get; set; }
        public double Position { get; set; }
        public int UserTabIndex { get; set; } = -1;
        public bool Handled { get; set; }
    }
}
