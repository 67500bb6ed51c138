/*
 * Enables launcher commands when a current frame exists and either the launcher is showing or the
 * frame has loaded. Layout checking is turned off for every launcher updater built on it.
 */
namespace Hsl.Updater.Launcher;

using Talretec.Controls.Widgets;
using Hsl;

class LauncherBaseUpdater : HslUpdater
{
    /// 
    /// 사용 유무를 검사한다.
    /// 
    protected override bool OnIsEnabled()
    {
        HslFrame? frame = HslApp.Instance.Current;
        if (frame == null)
        {
            return false;
        }

        if (frame.IsShowLauncher)
        {
            return true;
        }

        if (!frame.IsLoaded)
        {
            return false;
        }
        return true;
    }

    protected override bool OnIsCheckLayout()
    {
        return false;
    }
}
