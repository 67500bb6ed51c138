/*
 * Panel contract for thumbnail layout: a measuring switch, orientation, item sizing, items per
 * row, the visible index range as a pair, and item rectangles.
 */
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;

namespace Hsl.Controls.Widget
{
	internal interface IHslThumbnailPanel
	{
		bool IsStopMeasureChild { get; set; }
		Orientation Orientation { get; set; }

		void InitItemSize();
		int GetItemCountPerRow(int index, bool isMax);

		KeyValuePair<int, int> GetVisibleThumbnailIndex(bool isIntersect);
		Rect GetItemRect(int index);
		Size GetItemSize();
	}
}
