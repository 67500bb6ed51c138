/*
 * Passes the bullet-level button's run event to the inherited group-item handler with action id
 * 54700.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

using Talretec.Foundation.UI;


using Hword.Dlg;


namespace Hword.Actor.Format
{
    /// <summary>
    /// 改变项目符号级别按钮的Actor
    /// </summary>
    internal class BulletLevelChangeUIActor : HwordSelectEditableActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            
            return OnRunGroupItem(args, 54700);
        }
    }
}
