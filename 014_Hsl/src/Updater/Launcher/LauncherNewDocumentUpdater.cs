/*
 * Disables the new-document command under the launcher base rule, and also when IsTrialDaysOver or
 * IsNetfficeExpired on the current frame returns true.
 */
namespace Hsl.Updater.Launcher;

using Talretec.Controls.Widgets;

class LauncherNewDocumentUpdater : LauncherBaseUpdater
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

        if (HslApp.Instance.Current.IsTrialDaysOver() || HslApp.Instance.Current.IsNetfficeExpired())
        {
            return false;
        }

        return true;
    }
}
