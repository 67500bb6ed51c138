/*
 * Copies OnIsChecked onto the widget. A checkable widget takes the value directly; a
 * select-editable one selects item 0 when true and -1 when false. Other widgets are unchanged.
 */
using Talretec.Foundation.Interface;
using Talretec.Controls;
using Talretec.Controls.Widgets;

using static Talretec.Foundation.Interface.AttrType;

namespace Hword.Updater.Shape
{
	class ShapeEffectNoneUpdater : HwordCheckableUpdater
	{
		#region Overrides
		protected override void OnUpdate(Widget widget, int flag)
		{
			ITalretecCheckable checkable = widget as ITalretecCheckable;
			if(null != checkable)
			{
				checkable.IsChecked = OnIsChecked();
				return;
			}

			ITalretecSelectEditable selectcontrol =  widget as ITalretecSelectEditable;
			if(null != selectcontrol)
			{
				if(OnIsChecked())
					selectcontrol.SelectedIndex = 0;
				else
					selectcontrol.SelectedIndex = -1;

				return;
			}
		}
		#endregion
	}
}
