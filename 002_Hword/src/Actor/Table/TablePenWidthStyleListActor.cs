/*
 * Applies a border width picked from a list. The list's selected index is sent directly to the
 * engine as property 14, the same property the dash-style list sets.
 */
using System.Collections.Generic;
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Hword.Actor.Table
{
    /// <summary>
    /// "表格边框粗线列表"Actor
    /// </summary>
    [HwordActorType(HwordActorType.Frame,
        HwordCommand = HwordDefine.ActionID.ACTION_TABLE_PEN_WIDTH_STYlE_LIST)]
    internal class TablePenWidthStyleListActor : HwordFrameActor
    {
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            List box = args.Sender as List;
            if (box == null)
            {
                return false;
            }

            int index = box.SelectedIndex;
            // The index itself is the width value here; no table maps it first, unlike the
            // dash-style list.
            HwordApp.Instance.EngineSiteProxy.SetProperty(14u,
                index);

            return true;
        }
    }
}
