/*
 * Layout contract. Calculate takes the available size and each item's size, GetPosition maps an
 * index to a Rect, and GetIndex maps a point back to an index.
 */
using System.Windows;

namespace Hsl.Controls.Widget
{
    public interface IHslThumbnailLayoutStrategy
    {
        Size ResultSize { get; }
        void Calculate(Size availableSize, Size[] sizes);
        Rect GetPosition(int index);
        int GetIndex(Point position, int excudingIndex, bool isOnlyY);
        void SetStackPanel(bool isStack);
    }
}
