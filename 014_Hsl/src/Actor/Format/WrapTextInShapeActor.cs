/*
 * Toggles text wrapping in a shape from a check box. It sends 1 or 0 as a bool value to the
 * frame's action.
 */
using TalretecParameterSetModule;
using Hsl.Define;
using Talretec.Controls;
using Talretec.Controls.Widgets;
namespace Hsl.Actor.Format {
    class WrapTextInShapeActor : HslFrameActor {
        protected override bool OnRun(RunEventArgs args) {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return false;
            Check checkWidget = args.Sender as Check;
            // Only a Check sender is handled; any other sender returns false without running the
            // action.
            if (checkWidget == null) return false;
            TalretecParameterSet set = new TalretecParameterSet(this.SetId);
            bool check = true;
            // An indeterminate check box, where IsChecked is null, is sent as 1, the same as
            // checked.
            if (checkWidget.IsChecked.HasValue) { check = checkWidget.IsChecked.Value; }
            set.SetInt((int)EN_ITEM_VALUE_ID.VALUE_BASEINFO, (int)EN_ITEM_VALUE_ID.VALUE_BOOL, check ? 1 : 0);
            bool ret = frame.ExecuteSetAction(ActionId, set);
            set.Dispose();
            set = null;
            return ret;
        }
    }
}
