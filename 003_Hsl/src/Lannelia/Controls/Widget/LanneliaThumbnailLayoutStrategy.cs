using System;
using System.Collections.Generic;
using System.Windows;
using Hsl.Controls.Widget;

namespace Lannelia.Controls.Widget
{
    /// <summary>
    /// Places thumbnails in rows: left to right, starting a new row when the next one would pass
    /// the available width (the first of a row is always placed). As a stack panel every
    /// thumbnail takes a row of its own. Slot i is the i-th size handed to Calculate.
    /// </summary>
    public class LanneliaThumbnailLayoutStrategy : IHslThumbnailLayoutStrategy
    {
        private readonly List<Rect> m_Positions = new List<Rect>();
        private bool m_IsStack;

        public Size ResultSize { get; private set; }

        public void SetStackPanel(bool isStack)
        {
            m_IsStack = isStack;
        }

        public void Calculate(Size availableSize, Size[] sizes)
        {
            if (sizes == null)
            {
                throw new ArgumentNullException(nameof(sizes));
            }
            m_Positions.Clear();
            double x = 0, y = 0, rowHeight = 0, width = 0;
            foreach (Size size in sizes)
            {
                if (x > 0 && (m_IsStack || x + size.Width > availableSize.Width))
                {
                    y += rowHeight;
                    x = 0;
                    rowHeight = 0;
                }
                m_Positions.Add(new Rect(new Point(x, y), size));
                x += size.Width;
                rowHeight = Math.Max(rowHeight, size.Height);
                width = Math.Max(width, x);
            }
            ResultSize = new Size(width, y + rowHeight);
        }

        /// <summary>
        /// The slot's rectangle; an index outside the calculated slots gives Rect.Empty.
        /// </summary>
        public Rect GetPosition(int index)
        {
            if (index < 0 || index >= m_Positions.Count)
            {
                return Rect.Empty;
            }
            return m_Positions[index];
        }

        /// <summary>
        /// The slot under the position: with isOnlyY the slot whose rows span its Y, else the slot
        /// that contains it. Over no slot it is excudingIndex (the slot being dragged, kept while
        /// the pointer crosses a gap), or -1 without one.
        /// </summary>
        public int GetIndex(Point position, int excudingIndex, bool isOnlyY)
        {
            for (int i = 0; i < m_Positions.Count; i++)
            {
                Rect rect = m_Positions[i];
                bool hit = isOnlyY
                    ? position.Y >= rect.Top && position.Y < rect.Bottom
                    : rect.Contains(position) && position.X < rect.Right && position.Y < rect.Bottom;
                if (hit)
                {
                    return i;
                }
            }
            return excudingIndex >= 0 && excudingIndex < m_Positions.Count ? excudingIndex : -1;
        }
    }
}
