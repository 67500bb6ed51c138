/*
 * Picks the selected line join entry by passing this updater's ActionID, rather than the given id,
 * to the base lookup.
 */
using System;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;

namespace Hword.Updater.Shape
{
    /// <summary>
    /// 文本轮廓 连接类型
    /// </summary>
    class TextPenJoinUpdater : HwordSelectEditableUpdater
    {
        protected override Int32 OnGetSelectedIndex(String id)
        {
            return GetSelectedIndex(ActionID);
        }
    }
}
