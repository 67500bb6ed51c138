/*
 * Extends the base visibility step of the document statistics item so that it also drives related
 * separators in the enclosing menu.
 */
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Hword.Updater.Review
{
    /// <summary>
    /// 문서 통계
    /// </summary>
    class DocStatisticsDlgUpdater : HwordUpdater
    {
        /// <summary>
        /// Hides three context-menu separators under the TalroTo option and shows them otherwise.
        /// </summary>
        protected override void OnVisible(Widget widget)
        {
            // The base visibility runs first, before the separators are adjusted.
            base.OnVisible(widget);

            // Without a menu parent, the separators are not searched for and keep their current
            // state.
            MenuItemBase mi = widget.Parent as MenuItemBase;
            if (mi == null)
                return;

            // 문맥탭에서 보이지 않는 separator를 숨긴다.
            Widget pwidget = mi.Find("separator_DocStatistics", true) as Widget;
            // Each separator is looked up recursively and handled on its own, so a missing
            // separator does not stop the others. The TalroTo option is queried again for each
            // one.
            if (pwidget != null)
                pwidget.Visibility = widget.Engine.Framework.IsOption("TalroTo") ? AttrType.Visibility.Hidden : AttrType.Visibility.Visible; 

            pwidget = mi.Find("separator_Translate", true) as Widget;
            if (pwidget != null)
                pwidget.Visibility = widget.Engine.Framework.IsOption("TalroTo") ? AttrType.Visibility.Hidden : AttrType.Visibility.Visible; 

            pwidget = mi.Find("separator_InsertMemo", true) as Widget;
            if (pwidget != null)
                pwidget.Visibility = widget.Engine.Framework.IsOption("TalroTo") ? AttrType.Visibility.Hidden : AttrType.Visibility.Visible; 
        }
    }
}
