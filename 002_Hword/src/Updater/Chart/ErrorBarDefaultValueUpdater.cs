/*
 * Fills the error bar dialog's three amount text boxes, looked up under the updated widget, with
 * the values held in the active frame's error bar option set. Each box is written only when its
 * item exists in the set and the box is found. The set is disposed once all three are done.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using HwordAppModule;

namespace Hword.Updater.Chart
{
    internal class ErrorBarDefaultValueUpdater : HwordUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return;

            HwordUIHelper helper = frame.FrameProxy.GetUIHelper();
            if (helper == null)
                return;

            TalretecParameterSet ps = helper.GetParameterSet(ParameterType.ParameterSet_ErrorBarOption);
            if (ps == null)
                return;

            double defaultValue = 0.0;

            // Item 40964 feeds the fixed-value box, 40965 the percent box and 40966 the
            // standard-deviation box.
            if (ps.ItemExist(40964))
            {
                defaultValue = ps.GetDouble(40964);
                ITalretecTextEditable txtFixedValue = widget.Find("IDC_ErrorBarTypeFixedValue", true) as ITalretecTextEditable;
                // ToString follows the current culture, so 0.5 can appear as "0,5" where a comma
                // is the decimal separator.
                if (txtFixedValue != null)
                    txtFixedValue.Text = defaultValue.ToString();
            }

            if (ps.ItemExist(40965))
            {
                defaultValue = ps.GetDouble(40965);
                ITalretecTextEditable txtFixedValue = widget.Find("IDC_ErrorBarTypePercent", true) as ITalretecTextEditable;
                if (txtFixedValue != null)
                    txtFixedValue.Text = defaultValue.ToString();
            }

            if (ps.ItemExist(40966))
            {
                defaultValue = ps.GetDouble(40966);
                ITalretecTextEditable txtFixedValue = widget.Find("IDC_ErrorBarTypeStandardDeviation", true) as ITalretecTextEditable;
                if (txtFixedValue != null)
                    txtFixedValue.Text = defaultValue.ToString();
            }

            ps.Dispose();
            ps = null;
         }
    }
}
