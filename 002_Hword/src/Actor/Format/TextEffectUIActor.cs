/*
 * Runs the text effect gallery through the inherited group-item handler, passing the inherited
 * ActionId instead of a fixed action id.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

using Talretec.Foundation.Interface;
using Talretec.Foundation.UI;


using Hword;
using Hword.Dlg;


using Hword.Util;


namespace Hword.Actor.Format
{
    /// <summary>
    /// 排版中文本效果图库Actor
    /// </summary>
    internal class TextEffectUIActor : HwordSelectEditableActor
    {

        #region 功能处理
        protected override bool OnRun(RunEventArgs args)
        {
            return OnRunGroupItem(args, ActionId);
        }

        #endregion

    }
}
