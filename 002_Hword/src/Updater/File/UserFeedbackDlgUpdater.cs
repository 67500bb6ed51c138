namespace Hword.Updater.File
{
    /// <summary>
    /// All behaviour comes from CollapseDisableOnlineOrTalroToUpdater.
    /// </summary>
    internal class UserFeedbackDlgUpdater : CollapseDisableOnlineOrTalroToUpdater
    {
    }
}
