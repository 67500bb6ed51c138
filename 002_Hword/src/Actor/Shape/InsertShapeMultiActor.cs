/*
 * Handles the execute event of a multi-select shape gallery. The widget comes from the second
 * added data of the run arguments, not the sender, and its ExecuteIndex is used. Indices are then
 * mapped as in InsertShapeListActor, including the recent-list handling. Group 2 items 0 and 1 are
 * inserted once through the group-item helper. Every other shape is first passed through that
 * helper and then inserted by the set action derived from InsertShapeMap.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using HwordAppModule;
namespace Hword.Actor.Shape
{
    class InsertShapeMultiActor : InsertShapeListActor
    {
        /// <summary>
        /// True only for group 2 items 0 and 1, the same pair that InsertShapeListActor keeps in
        /// single mode on Done_Unselect.
        /// </summary>
        bool IsTextBox(int groupIndex, int itemIndex)
        {
            if (2 == groupIndex)
            {
                if (0 == itemIndex || 1 == itemIndex)
                {
                    return true;
                }
            }
            return false;
        }

        protected override bool OnRun(RunEventArgs args)
        {
            if (null == args)
            {
                return false;
            }

            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (null == frame)
            {
                return false;
            }

            // AddedDatas must hold at least two entries; the sender of the arguments is not read
            // here.
            Widget widget = args.AddedDatas[1] as Widget;

            if (null == widget)
            {
                return false;
            }

            ITalretecMultiSelectEditable multiWidget = args.AddedDatas[1] as ITalretecMultiSelectEditable;
            if (null == multiWidget)
            {
                return false;
            }

            int groupIndex = OnGetGroupIndex(multiWidget.Id);
            if (-1 == groupIndex)
            {
                return false;
            }

            int itemIndex = multiWidget.ExecuteIndex;
            if (-1 == itemIndex)
            {
                return false;
            }

            // Inherited mapping: a recent-list position becomes its stored group and item, and any
            // other pick is added to the recent shapes.
            OnModifyIndex(multiWidget as Widget, multiWidget.Id, ref groupIndex, ref itemIndex);

            bool bResult = false;
            if (IsTextBox(groupIndex, itemIndex))
            {
                bResult = HwordFrameWidgetEventHandleHelper.OnGroupItemSelected(frame.FrameProxy, 
                    54410, groupIndex, itemIndex, false);
                this.Toast = HwordApp.StringManager.GetString("IDS_T_InsertShape", false);
            }
            else
            {
                // Its result is discarded, so bResult reflects only the set action below.
                HwordFrameWidgetEventHandleHelper.OnGroupItemSelected(frame.FrameProxy, 
                    54410, groupIndex, itemIndex, false);

                // Example: group 1 item 3 gives 45250 + 12 + 3 = 45265, with no subtraction, since
                // only groups above 1 drop 2.
                int actionId = 45250 + (InsertShapeMap.GetGroupStartPos(groupIndex) + itemIndex);
                if (1 < groupIndex)
                {
                    actionId -= 2;
                }
                using (TalretecParameterSet set = new TalretecParameterSet(18))
                {
                    bResult = frame.ExecuteSetAction(actionId, set);
                }
                this.Toast = HwordApp.StringManager.GetString("IDS_T_InsertShapeMulti", false);
            }
            return bResult;
        }
    }
}
