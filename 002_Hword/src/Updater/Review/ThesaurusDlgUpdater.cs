namespace Hword.Updater.Review
{
    /// <summary>
    /// 한말 유의어 사전
    /// </summary>
    class ThesaurusDlgUpdater : CollapseTalroToUpdater
    {
    }
}
