/*
 * Adjusts the vertical position value shown in a number field. When the sibling
 * IDC_VertMeasureFrom combo has index 1 selected, half the page height is subtracted from the
 * value the base class reports.
 */
using System;
using System.Collections.Generic;

namespace Hsl.Updater.Shape
{
    class ObjectPositionYUpdater : HslNumberEditableUpdater
    {
        int m_Type = 0;
        protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
        {
            // m_Type is reset and then set from the combo before base.OnUpdate runs, so later
            // OnGetValue calls see this choice.
            m_Type = 0;
            Talretec.Controls.Widgets.Combo combo = widget.Parent.Find("IDC_VertMeasureFrom", true) as Talretec.Controls.Widgets.Combo;
            if(combo.SelectedIndex == 1)
            {
                m_Type = 1;
            }

            base.OnUpdate(widget, flag);
        }

        protected override KeyValuePair<bool, float> OnGetValue()
        {
            KeyValuePair<bool, float> result = base.OnGetValue();
            if(m_Type == 1)
            {
                HslFrame frame = HslApp.Instance.Current;
                if (frame != null)
                {
                    HslAppModule.HslUIHelper uiHelper = frame.GetUIHelper();
                    if(uiHelper != null)
                    {
                        //得到页面大小
                        System.Windows.Size size = (System.Windows.Size)uiHelper.GetPageSize();
                        // For example, a base value of 500 with a page height of 792 gives 500 -
                        // 396 = 104. The Key flag from the base result is kept as it is.
                        result = new KeyValuePair<bool, float>(result.Key, result.Value - Convert.ToSingle(size.Height / 2));
                    }
                }
            }

            return result;
        }
    }
}
