using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HslAppModule;
using TalretecOfficeModule;
using TalretecParameterSetModule;

namespace Hsl.Actor.Chart
{
    /// <summary>
    /// Runs the frame action for the item chosen in a select-editable control. It reads the integer
    /// stored in the item's Tag, builds the parameter set through OnGetParameterSet with group 0,
    /// and returns the action's result.
    /// </summary>
    class ChartSelectedComboActor : HslSelectEditableActor
    {
        public ChartSelectedComboActor()
        {
            // ParameterType is reset to its default value at construction.
            this.ParameterType = default(ParameterType);
        }

        protected override bool OnRun(RunEventArgs args)
        {
            if (null == args)
            {
                return false;
            }

            HslFrame frame = HslApp.Instance.Current;
            if (null == frame)
            {
                return false;
            }

            ITalretecSelectEditable sender = args.Sender as ITalretecSelectEditable;
            if (null == sender)
            {
                return false;
            }
            // A SelectedIndex of -1 means nothing is chosen, so the run returns false.
            if (sender.SelectedIndex == -1)
            {
                return false;
            }
            ITalretecData data = sender.GetItemAt(sender.SelectedIndex);
            if (null == data)
            {
                return false;
            }

            int iGroupIndex = 0;
            // Tag must hold a boxed int, or the cast throws InvalidCastException. The group index
            // is always 0 for this combo.
            int iItemIndex = (int)data.Tag;

            TalretecParameterSet set = OnGetParameterSet(iGroupIndex, iItemIndex);
            bool retState = frame.ExecuteSetAction(ActionId, set);
            // The set built by OnGetParameterSet is disposed here, after the action has returned.
            set.Dispose();
            return retState;
        }
    }
}
