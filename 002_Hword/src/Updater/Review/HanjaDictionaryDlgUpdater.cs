namespace Hword.Updater.Review
{
    /// <summary>
    /// 한자사전
    /// </summary>
    class HanjaDictionaryDlgUpdater : CollapseTalroToUpdater
    {
    }
}
