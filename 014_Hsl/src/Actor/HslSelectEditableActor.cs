/*
 * Runs an action for the item chosen in a single-select widget. When the run carries more than one
 * added data entry, it treats the run as a menu item and takes the widget from the second entry
 * instead. Subclasses map the widget id to a group, may adjust the group and item indexes, may set
 * DataItem, and supply the parameter set and action id; the frame then executes the action.
 * Execution can be deferred to the dispatcher at background priority while the frame window's
 * updates are locked. The widget's selection can optionally be reset to -1 afterwards.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using HslAppModule;
using System;
using System.Windows;
using System.Windows.Threading;

namespace Hsl.Actor
{
    internal abstract class HslSelectEditableActor : HslFrameActor
    {
        protected ParameterType ParameterType
        {
            get;
            set;
        }
        /// <summary>
        /// Item that OnUpdateDataItem overrides may store for later use in OnGetParameterSet. The
        /// base class never sets it.
        /// </summary>
        protected ITalretecData DataItem
        {
            get;
            set;
        }

        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
                return false;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            // In async mode the update lock is set before queuing and cleared inside the queued
            // callback just before Execute. OnRun then returns true at once, and Execute's later
            // result is discarded.
            if (OnIsAsync() == true)
            {
                frame.FrameWindow.IsUpdateLock = true;

                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    frame.FrameWindow.IsUpdateLock = false;
                    Execute(args);

                }), DispatcherPriority.Background);
            }
            else
            {
                return Execute(args);
            }

            return true;
        }

        protected virtual int OnGetGroupIndex(string id)
        {
            return 0;
        }
        protected virtual void OnModifyIndex(Widget sender, string id, ref int groupIndex, ref int itemIndex) { }

        protected virtual void OnUpdateDataItem(ITalretecSelectEditable selectEditable, int itemIndex) { }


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

        /// <summary>
        /// An item index of -1 yields action id -1. Any other index yields the actor's own
        /// ActionId.
        /// </summary>
        protected virtual int OnGetActionId(int groupIndex, int itemIndex)
        {
            if (itemIndex == -1)
                return -1;
            
            return ActionId;
        }

        /// <summary>
        /// More than one added data entry marks a menu-item run, and Execute then reads the widget
        /// from AddedDatas[1].
        /// </summary>
        protected virtual bool OnIsMenuItem(RunEventArgs args)
        {
            if (args.AddedDatas.Count > 1)
                return true;

            return false;
        }

        protected virtual bool OnIsAsync()
        {
            return false;
        }

        protected virtual bool OnIsInitSelection()
        {
            return false;
        }

        private bool Execute(RunEventArgs args)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            ITalretecSelectEditable iTalretecSelectEditable = null;
            bool isMenuItem = OnIsMenuItem(args);
          
            if (isMenuItem)
            {
                // Under the default OnIsMenuItem this branch is reached only when AddedDatas has
                // at least two entries, so index 1 exists.
                iTalretecSelectEditable = args.AddedDatas[1] as ITalretecSelectEditable;
            }
            else
            {
                iTalretecSelectEditable = args.Sender as ITalretecSelectEditable;
            }

            if (iTalretecSelectEditable == null)
                return false;

            int group = OnGetGroupIndex(iTalretecSelectEditable.Id);
            if (group == -1)
                return false;

            int itemIndex = iTalretecSelectEditable.SelectedIndex;
            // For menu items on a multi-select widget, the execute index replaces the selected
            // index. Other widgets keep SelectedIndex.
            if (isMenuItem)
            {
                //multi일때 executeIndex
                ITalretecMultiSelectEditable multiSelectEditable = iTalretecSelectEditable as ITalretecMultiSelectEditable;
                if (multiSelectEditable != null)
                {
                    itemIndex = multiSelectEditable.ExecuteIndex;
                }
            }

            // The indexes as modified here are what OnUpdateDataItem, OnGetParameterSet and
            // OnGetActionId receive.
            OnModifyIndex(iTalretecSelectEditable as Widget, iTalretecSelectEditable.Id, ref group, ref itemIndex);
            OnUpdateDataItem(iTalretecSelectEditable, itemIndex);

            TalretecParameterSet parameterSet = OnGetParameterSet(group, itemIndex);
            int actionId = OnGetActionId(group, itemIndex);

            // Without a parameter set, the action runs only if the action manager reports it has
            // no parameters. Otherwise nothing runs and the result stays true.
            bool result = true;
            if (parameterSet == null)
            {
                if (HslActionManager.GetInstance().HasParam(actionId) == false)
                    result = frame.ExecuteAction(actionId);
            }
            else
            {
                result = frame.ExecuteSetAction(actionId, parameterSet);
                parameterSet.Dispose();
                parameterSet = null;
            }

            // Resetting to -1 clears the widget's selection after the action, but only for actors
            // that opt in.
            if (OnIsInitSelection())
            {
                iTalretecSelectEditable.SelectedIndex = -1;
            }

            return result;
        }
    }
}
