namespace Hword.Updater.Edit
{
    /// <summary>
    /// 협업가능한 문서비교 워크스페이스
    /// </summary>
    class CommunicatorWorkspaceUpdater : CollapseDisableOnlineOrTalroToUpdater
    {
    }
}
