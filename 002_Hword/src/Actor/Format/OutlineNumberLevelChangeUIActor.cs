/*
 * Passes the outline-number level button's run event to the inherited group-item handler with
 * action id 28773.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.UI;
using Hword.Dlg;


namespace Hword.Actor.Format
{
    /// <summary>
    /// 改变大纲编号级别按钮对应的Actor
    /// </summary>
    internal class OutlineNumberLevelChangeUIActor : HwordSelectEditableActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            return OnRunGroupItem(args, 28773);
        }
    }
}
