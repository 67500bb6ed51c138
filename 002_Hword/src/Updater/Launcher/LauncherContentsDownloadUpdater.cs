/*
 * Adds nothing: all behaviour comes from CollapseDisableOnlineOrTalroToUpdater.
 */
namespace Hword.Updater.Launcher
{
    internal class LauncherContentsDownloadUpdater : CollapseDisableOnlineOrTalroToUpdater
    {
    }
}
