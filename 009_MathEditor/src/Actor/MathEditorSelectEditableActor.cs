/*
 * Actors for selectable controls. OnRun reads the sender's SelectedIndex, turns it into an action
 * id through OnGetActionId, sends it to the app proxy, and then clears the selection.
 * OnRunGroupItem is the other path: it maps the sender's id to a group with OnGetGroupIndex, lets
 * OnModifyIndex adjust both indexes, and asks the frame to execute that group item.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace MathEditor.Actor
{
    abstract class MathEditorSelectEditableActor : MathEditorActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            ITalretecSelectEditable selectEditable = null;
            selectEditable = args.Sender as ITalretecSelectEditable;

            if(selectEditable == null) {
                return false;
            }

            int selectedIndex = selectEditable.SelectedIndex;
            bool result = DoAction(selectedIndex);
            
            // The selection is reset to -1 whatever DoAction returned.
            selectEditable.SelectedIndex = -1;

            return result;
        }

        virtual protected bool DoAction(int itemIndex)
        {
            int commandActionId = OnGetActionId(itemIndex);
            return MathEditorApp.Instance.AppProxy.SendCommandMessage(commandActionId);
        }

        virtual protected int OnGetGroupIndex(string id)
        {
            return 0;
        }

        virtual protected void OnModifyIndex(string id, ref int groupIndex, ref int itemIndex)
        {
            return;
        }

        virtual protected int OnGetActionId(int itemIndex)
        {
            // No selection gives action -1; any other index gives the cached ActionId, so the
            // index itself does not change the command.
            if (itemIndex == -1)
            {
                return -1;
            }

            return ActionId;
        }

        virtual protected bool OnRunGroupItem(RunEventArgs args, int nCtrlID)
        {
            if (args == null)
            {
                return false;
            }

            ITalretecSelectEditable selectEditable = args.Sender as ITalretecSelectEditable;
            if (selectEditable == null)
            {
                return false;
            }

            // Either index at -1 stops the run before the frame is called; unlike OnRun, this path
            // leaves the sender's selection unchanged.
            int groupIndex = OnGetGroupIndex(selectEditable.Id);
            if (groupIndex == -1)
            {
                return false;
            }

            int itemIndex = selectEditable.SelectedIndex;
            if (itemIndex == -1)
            {
                return false;
            }

            OnModifyIndex(selectEditable.Id, ref groupIndex, ref itemIndex);
            return MathEditorApp.Instance.Frame.ExecuteGroupItemSelected(nCtrlID, groupIndex, itemIndex, false);
        }
    }
}
