/*
 * Closes any open smart tag on cancel before the base execution runs, so the tag is closed
 * whatever the base returns.
 */
using System;
using System.Windows.Forms;

using Talretec.Controls;
using Talretec.Controls.Widgets;

using Talretec.Foundation.Interface;
using Talretec.Foundation.UI;



namespace Hword.Actor.Format
{

    /// <summary>
    /// 取消时关闭智能标签的Actor
    /// </summary>

    internal class CancelActor : HwordActor
    {
        protected override bool OnExecute(TalretecParameterSetModule.TalretecParameterSet set)
        {
            HwordSmartTagManager.Inst.CloseSmartTag(IntPtr.Zero, true);
            return base.OnExecute(set);
        }
    }
}
