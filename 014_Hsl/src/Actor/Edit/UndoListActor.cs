/*
 * Turns a selection in an UndoRedo list widget into one set-based action on the current frame that
 * steps by the distance between the selected index and the item count returned by
 * GetUndoRedoItems(false). It mirrors RedoListActor, with the two action ids in swapped roles.
 */
using System.Windows;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using HslAppModule;
using UIAppModule;
using TalretecParameterSetModule;

namespace Hsl.Actor.Edit
{
    internal class UndoListActor : HslFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            // Missing args, frame, UI helper or an UndoRedo sender each make the run report false
            // without any action.
            if (args == null)
            {
                return false;
            }

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            HslUIHelper helper = frame.GetUIHelper();
            if (helper == null)
            {
                return false;
            }

            UndoRedo undo = args.Sender as UndoRedo;
            if (undo == null)
            {
                return false;
            }

            int undoCount = helper.GetUndoRedoItems(false).Count;
            // Example: SelectedIndex 4 with 1 item gives 3, which runs 32934 with count 3;
            // SelectedIndex 0 with 2 items gives -2, which runs 32935 with count 2.
            int selectedIndex = undo.SelectedIndex - undoCount;

            int actionId = 32934;
            if (selectedIndex > 0)
            {
                actionId = 32934;
            }
            else if (selectedIndex < 0)
            {
                actionId = 32935;
                // The sign is removed so the engine always receives a positive step count.
                selectedIndex *= (-1);
            }
            else
            {
                // A zero difference needs no step, so nothing runs and the run reports false.
                return false;
            }

            // Set id 12360 holds only the count under key 28672; it is disposed once the action
            // returns, and that result is passed back.
            TalretecParameterSet engineSet = new TalretecParameterSet(12360);
            engineSet.SetInt(28672, PropertyType.Integer,
                             selectedIndex);

            bool bExecute = frame.ExecuteSetAction(actionId, engineSet);

            engineSet.Dispose();
            engineSet = null;

            return bExecute;
        }

        /// <summary>
        /// Refreshes the shared UndoRedo command state after a run.
        /// </summary>
        protected override void OnUpdate()
        {
            HslApp.Framework.Update((int)CommandState.UndoRedo);
        }
    }
}
