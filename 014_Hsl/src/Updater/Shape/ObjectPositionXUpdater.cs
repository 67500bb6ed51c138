/*
 * Supplies a horizontal position to a number-editable control: OnUpdate records whether the
 * sibling combo IDC_HorizMeasureFrom is at index 1, and OnGetValue then shifts the base value by
 * half the page width.
 */
using System.Collections.Generic;
using System.Windows;

using Talretec.Controls.Widgets;
using Talretec.Foundation;
using Talretec.Foundation.Interface;

using HslAppModule;

namespace Hsl.Updater.Shape
{
	class ObjectPositionXUpdater : HslNumberEditableUpdater
	{
		//0 = Horiz_HorizMeasureFromType_Margin
		//1 = Horiz_HorizMeasureFromType_Page
		int m_Type = 0;

		protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
		{
			m_Type = 0; //초기화

			Combo comboOption = widget.Parent.Find("IDC_HorizMeasureFrom", true) as Combo;
			if (comboOption.SelectedIndex == 1)
			{
				m_Type = 1;
			}
			base.OnUpdate(widget, flag);
		}


		protected override KeyValuePair<bool, float> OnGetValue()
		{
			KeyValuePair<bool, float> value = base.OnGetValue();
			if(m_Type == 1)
			{
				var frame = HslApp.Instance.Current;
				if (frame != null)
				{
					HslUIHelper uiHelper = frame.GetUIHelper();
					if (uiHelper != null)
					{
						Size pageSize = (Size)uiHelper.GetPageSize();
						// The Key flag is kept and only the number moves; for example a base value
						// of 350 on a page 600 wide gives 350 - 300 = 50. With no frame or helper,
						// the base value is returned unchanged.
						value = new KeyValuePair<bool, float>(value.Key, value.Value - System.Convert.ToSingle(pageSize.Width / 2));
					}
				}
			}
			return value;
		}
	}
}
