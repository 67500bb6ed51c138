using Talretec.Controls.Widgets;

namespace Hword.Updater.Edit
{
    /// <summary>
    /// 서식 복사
    /// </summary>
    class CopyPropertyUpdater : HwordUpdater
    {
    }
}
