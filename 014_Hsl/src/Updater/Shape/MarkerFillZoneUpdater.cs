/*
 * Shows a marker zone widget only while a marker parameter set, type 68, is available, and
 * disables the widget when that set's item 40961 holds 10.
 */
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;

namespace Hsl.Updater.Shape
{
    class MarkerFillZoneUpdater : HslUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return;
            }

            HslAppModule.HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
            {
                return;
            }
            TalretecParameterSet parametermarkerset = uiHelper.GetParameterSet((HslAppModule.ParameterType)68, -1, -1);
            if(parametermarkerset != null)
            {
                widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
            }
            else
            {
                widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapsed;
            }

            //隐藏自定义标记的区
            if (parametermarkerset != null)
            {
                // IsEnabled changes only when item 40961 exists. A value of 10 disables the
                // widget, any other value enables it, and an absent item leaves the previous
                // state. A non-null set is disposed once it has been read.
                if (parametermarkerset.ItemExist(40961))
                {
                    if(parametermarkerset.GetUInt(40961) == 10)
                    {
                        widget.IsEnabled = false;
                    }
                    else
                    {
                        widget.IsEnabled = true;
                    }
                }
                parametermarkerset.Dispose();
                parametermarkerset = null;
            }
        }
    }

    /// <summary>
    /// Inherits OnVisible unchanged, so line zones follow the same visibility and enable rules as
    /// fill zones.
    /// </summary>
    class MarkerLineZoneUpdater : MarkerFillZoneUpdater
    {
    }
}
