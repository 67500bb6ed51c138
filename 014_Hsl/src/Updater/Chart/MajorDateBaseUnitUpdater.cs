using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;

namespace Hsl.Updater.Chart
{
    /// <summary>
    /// Selects the major date base unit in a list and disables the list while the major date unit
    /// is automatic: the flag is there and not 1, as MajorDateUnitAutoUpdater reads it.
    /// </summary>
    class MajorDateBaseUnitUpdater : HslUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;
            HslFrame hslFrame = HslApp.Instance.Current;
            if (hslFrame == null)
                return;
            HslAppModule.HslUIHelper uiHelper = hslFrame.GetUIHelper();
            if (uiHelper == null)
                return;
            TalretecParameterSet chartSet = uiHelper.GetChartSet(HslAppModule.ParameterType.Value);
            if (chartSet == null)
                return;
            bool b = false;
            if (chartSet.ItemExist(40962) && chartSet.GetUInt(40962) != 1)
                b = true;
            
            // The stored value is used as the list index, and an absent value selects the first
            // entry.
            int nData = 0;
            if (chartSet.ItemExist(40966))
                nData = chartSet.GetUInt(40966);
            
            // Widgets that are not lists are skipped, but the set is still disposed.
            var selectableEditable = widget as ITalretecSelectEditable;
            if (selectableEditable != null)
            {
                if (b)
                    selectableEditable.IsEnabled = false;
                else
                    selectableEditable.IsEnabled = true;
                selectableEditable.SelectedIndex = nData;
            }
            
            chartSet.Dispose();
            chartSet = null;
        }
    }
}
