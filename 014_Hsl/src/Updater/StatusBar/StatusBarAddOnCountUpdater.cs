/*
 * Shows a label with the number of enabled presentation add-on modules. The label is visible only
 * when the add-on count status bar option is on and that count is nonzero. It is collapsed in the
 * output print main layout, and its visibility is untouched when there is no current frame.
 */
namespace Hsl.Updater.StatusBar;

using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using TalretecOfficeModule;
using Hsl;
using Hsl.Layout;

class StatusBarAddOnCountUpdater : HslUpdater
{
    protected override void OnVisible(Widget widget)
    {
        HslFrame? frame = HslApp.Instance.Current;
        if (frame == null)
        {
            return;
        }

        // OSP 인쇄 모드에서는 보이지 않는다.
        if (frame.LayoutManager.GetActiveLayoutType() == HslLayoutManager.LayoutTypeWpOutputPrintMain)
        {
            widget.Visibility = AttrType.Visibility.Collapsed;
            return;
        }

        if (frame.StatusBarState.IsStatusBarAddonCountMenu)
        {
            if (AddonManagerUtilProxy.GetEnabledModuleCount(AddonModuleProgramType.Presentation) == 0)
            {
                widget.Visibility = AttrType.Visibility.Collapsed;
            }
            else
            {
                widget.Visibility = AttrType.Visibility.Visible;
            }
        }
        else
        {
            widget.Visibility = AttrType.Visibility.Collapsed;
        }
    }

    protected override void OnUpdate(Widget widget, int flag)
    {
        var label = widget as Label;
        if (label == null)
        {
            return;
        }

        var count = AddonManagerUtilProxy.GetEnabledModuleCount(AddonModuleProgramType.Presentation);
        var format = HslApp.StringManager.GetString("IDS_StatusBarAddonCountFormat");
        // The count is passed as text, so a count of 3 fills any {0} placeholder in the
        // IDS_StatusBarAddonCountFormat string with "3".
        label.Caption = string.Format(format, count.ToString());
    }
}
