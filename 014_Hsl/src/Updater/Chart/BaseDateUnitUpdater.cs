using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;

namespace Hsl.Updater.Chart
{
    /// <summary>
    /// Selects the base date unit in a list and disables the list unless the base date flag is 1,
    /// which marks a fixed unit (the automatic check box then shows unticked).
    /// </summary>
    class BaseDateUnitUpdater : HslUpdater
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
            if (chartSet.ItemExist(40968) && chartSet.GetUInt(40968) == 1)
                b = true;

            // The stored value is used as the list index, and an absent value selects the first
            // entry.
            int nData = 0;
            if (chartSet.ItemExist(40969))
                nData = chartSet.GetUInt(40969);

            // Widgets that are not lists are skipped, but the set is still disposed.
            var selectableEditable = widget as ITalretecSelectEditable;
            if (selectableEditable != null)
            {
                if (b)
                    selectableEditable.IsEnabled = true;
                else
                    selectableEditable.IsEnabled = false;
                selectableEditable.SelectedIndex = nData;
            }

            chartSet.Dispose();
            chartSet = null;
        }
    }
}
