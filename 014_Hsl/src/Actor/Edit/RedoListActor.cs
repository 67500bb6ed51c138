/*
 * Turns a selection in an UndoRedo list widget into one set-based action on the current frame that
 * steps by the distance between the selected index and the item count returned by
 * GetUndoRedoItems(true). It uses the same two action ids as UndoListActor, with their roles
 * swapped.
 */
using System.Windows;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using HslAppModule;
using UIAppModule;
using TalretecParameterSetModule;

namespace Hsl.Actor.Edit
{
    internal class RedoListActor : HslFrameActor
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

            UndoRedo redo = args.Sender as UndoRedo;
            if (redo == null)
            {
                return false;
            }

            int redoCount = helper.GetUndoRedoItems(true).Count;
            // Example: SelectedIndex 5 with 3 items gives 2, which runs action 32935 with count 2;
            // SelectedIndex 1 with 3 items gives -2, which runs 32934 with count 2.
            int selectedIndex = redo.SelectedIndex - redoCount;

            // The initial value equals the positive-branch value, so only the negative branch
            // actually changes it.
            int actionId = 32935;
            if (selectedIndex > 0)
            {
                actionId = 32935;
            }
            else if (selectedIndex < 0)
            {
                actionId = 32934;
                // The sign is dropped so the count sent to the engine is always positive.
                selectedIndex *= (-1);
            }
            else
            {
                // A difference of zero means no step is needed, and the run reports false.
                return false;
            }

            // Set id 12360 carries only the step count under key 28672; it is disposed after the
            // action, and the action's result is returned.
            TalretecParameterSet engineSet = new TalretecParameterSet(12360);
            engineSet.SetInt(28672, PropertyType.Integer,
                             selectedIndex);

            bool bExecute = frame.ExecuteSetAction(actionId, engineSet);

            engineSet.Dispose();
            engineSet = null;

            return bExecute;
        }

        /// <summary>
        /// Refreshes the UndoRedo command state, which is the same state UndoListActor refreshes.
        /// </summary>
        protected override void OnUpdate()
        {
            HslApp.Framework.Update((int)CommandState.UndoRedo);
        }

    }
}
