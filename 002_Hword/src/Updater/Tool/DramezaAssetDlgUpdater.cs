namespace Hword.Updater.Tool
{
    /// <summary>
    /// All behaviour comes from CollapseDisableOnlineOrTalroToUpdater. Nothing is overridden here.
    /// </summary>
    internal class DramezaAssetDlgUpdater : CollapseDisableOnlineOrTalroToUpdater
    {
    }
}
