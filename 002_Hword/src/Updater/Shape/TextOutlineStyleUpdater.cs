/*
 * Shows or hides every child of the text outline style panel together, based on the word-art type
 * item in the word-art parameter set. Type 0 collapses them all. Any other value shows them,
 * including the -1 used when the item is missing. The widget must be a Linear panel, and a missing
 * frame or UI helper stops the update.
 */
using Talretec.Foundation;
using Talretec.Foundation.Interface;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;

using TalretecParameterSetModule;
using HwordAppModule;

namespace Hword.Updater.Shape
{
	class TextOutlineStyleUpdater : HwordUpdater
	{
		public TextOutlineStyleUpdater() : base()
		{

		}

		protected override void OnVisible(Widget widget)
		{
			if (widget == null)
				return;

			Linear panel = widget as Linear;
			if (panel == null)
				return;

			var frame = HwordFrameManager.Instance.ActiveFrame;
			if (frame == null)
				return;

			HwordUIHelper uiHelper = HwordFrame.GetUIHelper();
			if (uiHelper == null)
				return;

			// -1 marks an absent item; since only 0 collapses, an absent item leaves the children
			// visible.
			int curVal = -1;
			TalretecParameterSet pr = uiHelper.GetParameterSet(ParameterType.InsertWordArt, -1, -1);
			if (pr.ItemExist((int)ParameterItemType.PI_WORDART_TYPE))
			{
				curVal = pr.GetUInt((int)ParameterItemType.PI_WORDART_TYPE);
			}
			if (curVal == 0)
			{
				// All children share one visibility; none is shown or hidden on its own.
				foreach (Widget item in panel.Children)
				{
					item.Visibility = AttrType.Visibility.Collapsed;
				}
			}
			else
			{
				foreach (Widget item in panel.Children)
				{
					item.Visibility = AttrType.Visibility.Visible;
				}
			}
		}


	}
}
