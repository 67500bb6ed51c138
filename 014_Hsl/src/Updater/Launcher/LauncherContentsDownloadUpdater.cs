/*
 * Adds to the launcher base rule by disabling the command when IsTrialDaysOver or
 * IsNetfficeExpired is true. It also hides the command when the framework option
 * DisableOnlineService or TalroTo is set.
 */
namespace Hsl.Updater.Launcher;

using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;

class LauncherContentsDownloadUpdater : LauncherBaseUpdater
{
    /// 
    /// 사용 유무를 검사한다.
    /// 
    protected override bool OnIsEnabled()
    {
        if (!base.OnIsEnabled())
        {
            return false;
        }

        // Current is not null-checked again here, because base.OnIsEnabled already returned false
        // for a null frame.
        if (HslApp.Instance.Current.IsTrialDaysOver() || HslApp.Instance.Current.IsNetfficeExpired())
        {
            return false;
        }

        return true;
    }

    protected override void OnVisible(Widget widget)
    {
        base.OnVisible(widget);

        widget.Visibility = widget.Engine.Framework.IsOption("DisableOnlineService") || widget.Engine.Framework.IsOption("TalroTo")
            ? AttrType.Visibility.Collapsed
            : AttrType.Visibility.Visible;
    }
}
