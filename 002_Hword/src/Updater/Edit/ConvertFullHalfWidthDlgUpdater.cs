using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Hword.Util;

namespace Hword.Updater.Edit
{
    /// <summary>
    /// 전각/반각 변환 대화상자
    /// </summary>
    internal class ConvertFullHalfWidthDlgUpdater : HwordIsVisibleUpdater, IOptionalVisibility
    {
        public override bool IsVisible(Widget widget)
        {
            bool isTalroTo = widget.Engine.Framework.IsOption("TalroTo");
            bool isTalroToId = (widget.Id == "IDC_TalroTo");

            // Shown only when the TalroTo option and the IDC_TalroTo id agree, so exactly one of
            // the two variants appears.
            return (isTalroTo && isTalroToId) || (!isTalroTo && !isTalroToId);
        }
    }
}
