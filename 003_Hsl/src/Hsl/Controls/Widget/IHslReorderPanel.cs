/*
 * Panel contract for drag reordering. StartReordering takes the dragged element and its start
 * index, and both DoReordering overloads return an index. StopReordering, ResetReordering and
 * ResetMeasureCache cover the remaining steps.
 */
using System.Windows;
using System.Windows.Input;

namespace Hsl.Controls.Widget
{
	interface IHslReorderPanel
	{
		void StartReordering(UIElement dragObject, int startIndex, bool isValidChildCache, bool isExistNewItem);
		int DoReordering(Point adornerPostion, Point mousePosition, bool isDefaultStyle, MouseEventArgs e);
		int DoReordering();
		void StopReordering();
		void ResetReordering();
		void ResetMeasureCache();
	}
}
