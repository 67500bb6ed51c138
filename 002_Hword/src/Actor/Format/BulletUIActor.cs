/*
 * Sends the bullet gallery's run event to the inherited group-item handler with action id 54594.
 * Items whose id is "IDC_Recent" go to group 0 and every other item goes to group 1.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

using Talretec.Foundation.UI;


using Hword.Dlg;


namespace Hword.Actor.Format
{
    /// <summary>
    /// 排版中项目符号界面元素对应Actor
    /// </summary>
    internal class BulletUIActor : HwordSelectEditableActor
    {

        #region 功能处理
        protected override bool OnRun(RunEventArgs args)
        {
            return OnRunGroupItem(args, 54594);
        }

        protected override int OnGetGroupIndex(string id)
        {
            if (id == "IDC_Recent")
            {
                return 0;
            }
            return 1;
        }
        #endregion
    }
}
