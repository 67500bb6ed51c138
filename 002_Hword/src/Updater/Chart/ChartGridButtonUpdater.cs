/*
 * Copies the visibility of a button's first child onto the button: the button is shown when that
 * child is shown and hidden otherwise. Widgets that are not buttons, and buttons with no children,
 * are left alone.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Hword.Updater.Chart
{
	internal class ChartGridButtonUpdater : ChartVisibleUpdater
	{
		protected override void OnVisible(Widget widget)
		{
			var button = widget as Button;
			if (null == button)
			{
				return;
			}
			if (button.Children.Count == 0)
			{
				return;
			}
			if (button.Children[0].Visibility == AttrType.Visibility.Show)
			{
				button.Visibility = AttrType.Visibility.Show;
			}
			else
			{
				button.Visibility = AttrType.Visibility.Hidden;
			}
		}
	}
}
