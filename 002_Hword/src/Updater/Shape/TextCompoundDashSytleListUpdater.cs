/*
 * Picks the selected compound line entry by passing this updater's ActionID, rather than the given
 * id, to the base lookup.
 */
using System;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;

namespace Hword.Updater.Shape
{
    /// <summary>
    /// 文本轮廓复合线型列表
    /// </summary>
    class TextCompoundDashSytleListUpdater : HwordSelectEditableUpdater
    {
        protected override Int32 OnGetSelectedIndex(String id)
        {
            return GetSelectedIndex(ActionID);
        }
    }
}
