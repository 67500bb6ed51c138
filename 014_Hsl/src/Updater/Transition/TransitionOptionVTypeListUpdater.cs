/*
 * Sets only the selection of a list widget and never its items. Index 0 is selected when the frame
 * reports attribute type 0 for its current transition ID and that ID is 23; otherwise the index is
 * -1. Nothing changes when the widget is not a select-editable List with an Id, or when no frame
 * is current.
 */
using System.Collections.Generic;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HslAppModule;


namespace Hsl.Updater.Transition
{
    class TransitionOptionVTypeListUpdater : HslUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (!(widget is ITalretecSelectEditable))
            {
                return;
            }

            Talretec.Controls.Widgets.List wid = widget as Talretec.Controls.Widgets.List;
            if (wid == null || wid.Id == null)
            {
                return;
            }

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return;
            }

            int selectedIndex = -1;
            int transitionID = frame.GetTransitionID();

            if (frame.GetAttributeType(transitionID) == 0)
            {
                switch (transitionID)
                {
                    case 23:
                        selectedIndex = 0;
                        break;
                }
            }
            wid.SelectedIndex = selectedIndex;
        }
    }
}
