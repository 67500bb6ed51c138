namespace Hword.Updater.Edit
{
    /// <summary>
    /// 인명 한자 사전
    /// </summary>
    internal class HanjaNamesDicDlgUpdater : CollapseTalroToUpdater
    {
    }
}
