/*
 * Runs an action for the item executed in a multi-select widget. The sender supplies its id and
 * execute index. Subclasses map the id to a group and map group plus item to a parameter set and
 * an action id. The frame then executes the action with or without parameters. Previous-type
 * commands are ignored, and after execution the widget's selection is replaced with an empty list.
 */
using Talretec.Controls;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using HslAppModule;
using System.Collections.Generic;

namespace Hsl.Actor
{
    abstract class HslMultiSelectEditableActor : HslFrameActor
    {
        /// <summary>
        /// Kind of parameter set that the default OnGetParameterSet requests from the frame's UI
        /// helper.
        /// </summary>
        protected ParameterType ParameterType
        {
            get;
            set;
        }

        protected override bool OnRun(RunEventArgs args)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            // Previous-type commands do nothing and report false.
            if (CommandTypeUtil.IsPrevious(args.CommandType))
                return false;

            ITalretecMultiSelectEditable iTalretecMultiSelectEditable = args.Sender as ITalretecMultiSelectEditable;
            if (iTalretecMultiSelectEditable == null)
                return false;

            // A group index of -1 from the subclass, or an execute index of -1 from the widget,
            // aborts without executing.
            int groupIndex = OnGetGroupIndex(iTalretecMultiSelectEditable.Id);
            if (groupIndex == -1)
                return false;

            int itemIndex = iTalretecMultiSelectEditable.ExecuteIndex;
            if (itemIndex == -1)
                return false;

            TalretecParameterSet parameterSet = OnGetParameterSet(groupIndex, itemIndex);
            int actionId = OnGetActionId(groupIndex, itemIndex);

            // Without a parameter set the action runs on its own. Otherwise the set is passed to
            // the frame and then disposed here.
            if (parameterSet == null)
            {
                frame.ExecuteAction(actionId);
            }
            else
            {
                frame.ExecuteSetAction(actionId, parameterSet);
                parameterSet.Dispose();
                parameterSet = null;
            }
            // Clears the widget's selection after every execution, whatever the action did.
            iTalretecMultiSelectEditable.SelectedIndexes = new List<int>();

            return true;
        }

        /// <summary>
        /// By default every widget id maps to group 0.
        /// </summary>
        protected virtual int OnGetGroupIndex(string id)
        {
            return 0;
        }

        protected virtual TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return null;

            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return null;

            return uiHelper.GetParameterSet(ParameterType, groupIndex, itemIndex);
        }

        protected virtual int OnGetActionId(int groupIndex, int itemIndex)
        {
            return ActionId;
        }
    }
}
