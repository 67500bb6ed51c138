/*
 * Routed event data carrying two integer positions, a source index and a target index, which the
 * constructor fills in.
 */
using System.Windows;

namespace Talretec.Controls
{
    public class DropEventArgs : RoutedEventArgs
    {
        public int SourceIndex { get; set; }
        public int TargetIndex { get; set; }

        public DropEventArgs(int sourceIndex, int targetIndex)
        {
            SourceIndex = sourceIndex;
            TargetIndex = targetIndex;
        }
    }
}
