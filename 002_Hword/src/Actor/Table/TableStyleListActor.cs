/*
 * Applies a table style picked from a grouped list. OnRun needs an active frame and a sender that
 * is both a List with a selection and an ITalretecSelectEditable. It maps the editable's Id to a
 * group number and forwards the group and the selected index to the frame's group-item handler
 * with command 54786.
 */
using System.Collections.Generic;
using Talretec.Foundation.Interface;
using Talretec.Controls.Widgets;
using Talretec.Controls;
using Talretec.Controls.Views;
using Hword.Dlg;
using HwordAppModule;

namespace Hword.Actor.Table
{
    [HwordActorType(HwordActorType.Frame, HwordCommand = HwordDefine.ActionID.ACTION_TABLE_STYLE_LIST)]
    internal class TableStyleListActor : HwordSelectEditableActor
    {
        /// <summary>
        /// Only the id "IDC_General" maps to group 0; any other id, including null, maps to group
        /// 1.
        /// </summary>
        protected override int OnGetGroupIndex(string id)
        {
            if (id == "IDC_General")
            {
                return 0;
            }

            return 1;
        }

        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
            {
                return false;
            }

            // 获取当前分区
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
            {
                return false;
            }

            List box = args.Sender as List;
            if (box == null)
            {
                return false;
            }

            // A negative index means nothing is selected, so the call stops here.
            int index = box.SelectedIndex;
            if (index < 0)
            {
                return false;
            }

            // The sender must be both a List and an ITalretecSelectEditable. If either cast fails, the
            // method returns false.
            ITalretecSelectEditable editable = args.Sender as ITalretecSelectEditable;
            if (editable == null)
            {
                return false;
            }

            // For example, an Id of "IDC_General" with index 4 selects item 4 of group 0.
            int groupIndex = OnGetGroupIndex(editable.Id);
            return HwordFrameWidgetEventHandleHelper.OnGroupItemSelected(frame.FrameProxy, 54786, groupIndex, index, false);
        }
    }
}
