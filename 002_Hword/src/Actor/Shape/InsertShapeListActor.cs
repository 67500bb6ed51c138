/*
 * Inserts a shape chosen from a select-editable gallery widget into the active frame. OnRun maps
 * the widget id to a group through OnGetGroupIndex and takes the widget's selected item.
 * OnModifyIndex then either turns a recent-shapes entry into its stored group and item, or records
 * a gallery pick as recent. IsMultiInsertMode reads the command type that OnRun stored from the
 * arguments. In multi-insert mode a set action is run, its id computed from InsertShapeMap's group
 * start positions; otherwise the shape is inserted once through the group-item helper. Either path
 * sets the Toast text.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using HwordAppModule;
using System.Collections.Generic;

namespace Hword.Actor.Shape
{
    class InsertShapeListActor : HwordSelectEditableActor
    {
        /// <summary>
        /// Last command type seen by OnRun; IsMultiInsertMode reads this field, so OnRun must store
        /// it before that check.
        /// </summary>
        CommandType commandType = CommandType.Done_Click;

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

            // Stored before the widget checks, so the field changes even when the run later
            // returns false.
            commandType = args.CommandType;
            ITalretecSelectEditable widget = args.Sender as ITalretecSelectEditable;
            if (null == widget)
            {
                return false;
            }

            int groupIndex = OnGetGroupIndex(widget.Id);
            if (-1 == groupIndex)
            {
                return false;
            }

            int itemIndex = widget.SelectedIndex;
            if (-1 == itemIndex)
            {
                return false;
            }

            // For the recent list both indices are swapped for the stored group and item, so the
            // -1 checks above only covered the list position.
            OnModifyIndex(widget as Widget, widget.Id, ref groupIndex, ref itemIndex);

            bool bResult = false;
            if (IsMultiInsertMode(groupIndex, itemIndex))
            {
                // The set is disposed when the block ends, after ExecuteSetAction has returned.
                using (TalretecParameterSet set = new TalretecParameterSet(18))
                {
                    // Example: group 3, item 4 gives a start of 12 + 9 + 50 = 71, so 45250 + 75 =
                    // 45325; minus 2 below gives 45323.
                    int actionId = 45250 + (InsertShapeMap.GetGroupStartPos(groupIndex)
                        + itemIndex);
                    if (1 < groupIndex)
                    {
                        actionId -= 2;
                    }
                    bResult = frame.ExecuteSetAction(actionId, set);
                }
                this.Toast = HwordApp.StringManager.GetString("IDS_T_InsertShapeMulti", false);
            }
            else
            {
                // 依据指向的项目 插入图形
                bResult = HwordFrameWidgetEventHandleHelper.OnGroupItemSelected(frame.FrameProxy, 
                    54410, groupIndex, itemIndex, false);
                this.Toast = HwordApp.StringManager.GetString("IDS_T_InsertShape", false);
            }

            return bResult;
        }

        /// <summary>
        /// The recent-shapes widget returns group 0, the same index that the map gives
        /// IDC_LineShape.
        /// </summary>
        protected override int OnGetGroupIndex(string id)
        {
            int index = -1;
            if(id=="IDC_Recent")
            {
                return 0;
            }
            InsertShapeMap.GetMap().TryGetValue(id, out index);
            return index;
        }


        protected override void OnModifyIndex(Widget sender, string id, ref int groupIndex, ref int itemIndex)
        {
            // A pick from the recent list is resolved from its stored pair and not added again.
            // Any other pick is added to the recent shapes before insertion.
            if (id == "IDC_Recent")
            {
                //最近使用图形
                if(0 <= itemIndex)
                {
                    List<KeyValuePair<int, int>> list = HwordApp.RecentManager.GetShapes("Hword");
                    groupIndex = list[itemIndex].Key;
                    itemIndex = list[itemIndex].Value;
                }
            }
            else
            {
                HwordApp.RecentManager.AddShape("Hword", groupIndex, itemIndex);
            }
        }

        /// <summary>
        /// False for a plain click, and for Done_Unselect on group 2 items 0 or 1; every other case
        /// is multi-insert. Example: Done_Unselect on group 2 item 1 inserts once, while on group 3
        /// item 0 it runs the set action.
        /// </summary>
        bool IsMultiInsertMode(int groupIndex, int itemIndex)
        {
            if (CommandType.Done_Click == commandType
                || (CommandType.Done_Unselect == commandType 
                    && 2 == groupIndex && (0 == itemIndex || 1 == itemIndex)))
            {
                return false;
            }
            return true;
        }
    }
}
