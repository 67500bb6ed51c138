/*
 * Actors for widgets that report a selection or a number: selectable galleries, plain lists,
 * number editors and sliders. Each one reads the active frame and the sender's value, then maps
 * that value to a parameter set and an action id through overridable hooks. It runs the action
 * with ExecuteSetAction when a set exists and with ExecuteAction otherwise, disposing the set
 * afterwards. HwordSelectEditableActor resolves the group index and the item index, then calls
 * OnModifyIndex before asking for the set. OnRunGroupItem follows the same path but passes the
 * indices and a control id to the frame widget helper.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HwordAppModule;
using HwordDefine;
using System.Collections.Generic;

namespace Hword.Actor
{
    abstract class HwordSelectEditableActor : HwordFrameActor
    {
        /// <summary>
        /// Kind of parameter set that the default OnGetParameterSet requests from the UI helper.
        /// </summary>
        protected HwordAppModule.ParameterType ParameterType
        {
            get;
            set;
        }

        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            if (args == null)
            {
                return false;
            }

            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
            {
                return false;
            }

            ITalretecSelectEditable sender = args.Sender as ITalretecSelectEditable;
            if (sender == null)
            {
                return false;
            }

            // The sender's Id selects the group; an override returning -1 stops the run before any
            // action.
            int groupIndex = OnGetGroupIndex(sender.Id);
            if (groupIndex == -1)
            {
                return false;
            }

            int itemIndex = sender.SelectedIndex;
            if (itemIndex == -1)
            {
                return false;
            }

            // Lets subclasses remap both indices by reference before the set and action id are
            // looked up; the default leaves them untouched.
            OnModifyIndex(sender as Talretec.Controls.Widgets.Widget, sender.Id, ref groupIndex, ref itemIndex);

            TalretecParameterSetModule.TalretecParameterSet paramSet = OnGetParameterSet(groupIndex, itemIndex);
            int actionId = OnGetActionId(groupIndex, itemIndex);
            bool result = true;
            // An action id of -1 means nothing is executed for this selection.
            if (actionId != -1)
            {
                if (paramSet == null)
                {
                    result = frame.ExecuteAction(actionId);
                }
                else
                {
                    result = frame.ExecuteSetAction(actionId, paramSet);
                    // The set is disposed straight after execution, so OnGetParameterSet overrides
                    // must return a new set on each call.
                    paramSet.Dispose();
                    paramSet = null;
                }
            }

            return true;
        }

        /// <summary>
        /// The default maps every id to group 0; returning -1 rejects the sender.
        /// </summary>
        protected virtual int OnGetGroupIndex(string id)
        {
            return 0;
        }

        protected virtual void OnModifyIndex(Talretec.Controls.Widgets.Widget sender, string id, ref int groupIndex, ref int itemIndex)
        {

        }

        protected virtual TalretecParameterSetModule.TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            // Without a UI helper no set is produced, so OnRun falls back to running the action
            // without parameters.
            HwordAppModule.HwordUIHelper helper = HwordFrame.GetUIHelper();
            if (helper == null)
            {
                return null;
            }
            return helper.GetParameterSet(ParameterType, groupIndex, itemIndex);
        }

        /// <summary>
        /// Returns ActionId for any selected item; an itemIndex of -1 yields -1, which OnRun
        /// filters out earlier anyway.
        /// </summary>
        protected virtual int OnGetActionId(int groupIndex, int itemIndex)
        {
            if (itemIndex == -1)
            {
                return -1;
            }
            return ActionId;
        }

        /// <summary>
        /// Applies the same checks and index remapping as OnRun. Instead of building a parameter
        /// set, it passes nCtrlID and both indices to the frame widget helper and returns the
        /// helper's result.
        /// </summary>
        protected virtual bool OnRunGroupItem(Talretec.Controls.RunEventArgs args, int nCtrlID)
        {
            if (args == null)
            {
                return false;
            }

            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
            {
                return false;
            }

            ITalretecSelectEditable sender = args.Sender as ITalretecSelectEditable;
            if (sender == null)
            {
                return false;
            }

            int groupIndex = OnGetGroupIndex(sender.Id);
            if (groupIndex == -1)
            {
                return false;
            }

            int itemIndex = sender.SelectedIndex;
            if (itemIndex == -1)
            {
                return false;
            }

            OnModifyIndex(sender as Talretec.Controls.Widgets.Widget, sender.Id, ref groupIndex, ref itemIndex);
            bool result = HwordAppModule.HwordFrameWidgetEventHandleHelper.OnGroupItemSelected(frame.FrameProxy, nCtrlID, groupIndex, itemIndex);

            return result;
        }
    }

    /// <summary>
    /// Forwards the list's selected index and ActionId to the frame widget helper; a sender that is
    /// not a List returns false.
    /// </summary>
    class HwordFrameListActor:HwordFrameActor
    {
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            Talretec.Controls.Widgets.List list = args.Sender as Talretec.Controls.Widgets.List;
            if (list == null)
            {
                return false;
            }
            else
            {
                HwordAppModule.HwordFrameWidgetEventHandleHelper.OnListChange(frame.FrameProxy, list.SelectedIndex, ActionId);
            }
            return true;
        }
    }

    abstract class HwordNumberEditableActor : HwordFrameActor
    {
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
            {
                return false;
            }

            // Commands that CommandTypeUtil classifies as previous return false without touching
            // the frame.
            if (Talretec.Controls.CommandTypeUtil.IsPrevious(args.CommandType))
            {
                return false;
            }
            ITalretecNumberEditable sender = args.Sender as ITalretecNumberEditable;
            if (sender == null)
            {
                return false;
            }
            double value = sender.Value;
            // A null set from the subclass falls back to running ActionId without parameters.
            TalretecParameterSetModule.TalretecParameterSet paramSet = OnGetParameterSet(value);
            bool result = false;
            if (paramSet == null)
            {
                result = frame.ExecuteAction(ActionId);
            }
            else
            {
                result = frame.ExecuteSetAction(ActionId, paramSet);
                paramSet.Dispose();
                paramSet = null;
            }
            return true;
        }

        /// <summary>
        /// Subclasses turn the edited number into a parameter set, or return null to run the action
        /// bare; OnRun disposes any set returned.
        /// </summary>
        protected abstract TalretecParameterSetModule.TalretecParameterSet OnGetParameterSet(double value);
    }

    abstract class HwordSliderActor : HwordFrameActor
    {
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
            {
                return false;
            }
            Talretec.Controls.Widgets.Slider slider = args.Sender as Talretec.Controls.Widgets.Slider;
            if (slider == null)
            {
                return false;
            }
            // The slider's Cur value is passed unchanged to the subclass hook.
            double value = slider.Cur;
            TalretecParameterSetModule.TalretecParameterSet paramSet = OnGetParameterSet(value);
            bool result = false;
            if (paramSet == null)
            {
                result = frame.ExecuteAction(ActionId);
            }
            else
            {
                result = frame.ExecuteSetAction(ActionId, paramSet);
                paramSet.Dispose();
                paramSet = null;
            }
            return true;
        }
        /// <summary>
        /// Returns the set for a slider value, or null for a bare action; OnRun disposes it after
        /// execution.
        /// </summary>
        protected abstract TalretecParameterSetModule.TalretecParameterSet OnGetParameterSet(double value);
    }
}
