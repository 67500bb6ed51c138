/*
 * Shows the 'no text transform' state either as a check mark or, for a select-editable widget, as
 * entry 0 versus no selection. The control is enabled except for text-box selections that lack a
 * text box.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using AppModule = HwordAppModule;

namespace Hword.Updater.Shape
{
    class TextTransformNoneUpdater : HwordCheckableUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            // The checkable interface is tried first, so a widget implementing both interfaces is
            // handled only as checkable.
            ITalretecCheckable checkable = widget as ITalretecCheckable;
            if (checkable != null)
            {
                checkable.IsChecked = OnIsChecked();
            }
            else
            {
                ITalretecSelectEditable selectEditable = widget as ITalretecSelectEditable;
                if (selectEditable != null)
                {
                    // OnIsChecked is inherited; true selects index 0, and false clears the
                    // selection with -1.
                    if (OnIsChecked())
                    {
                        selectEditable.SelectedIndex = 0;
                    }
                    else
                    {
                        selectEditable.SelectedIndex = -1;
                    }                    
                }
            }
        }

        protected override bool OnIsEnabled()
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            AppModule.HwordMarkerProxy mark = frame.Marker;
            if (mark == null)
            {
                return false;
            }

            AppModule.SelectionType selectionType = mark.GetSelectionType();
            // A text-box selection needs a text box in the selected shape, and an in-text-box
            // object selection needs the marker to be inside a text box; every other selection
            // type enables the control.
            if (selectionType == AppModule.SelectionType.TextboxSel
                && mark.HasTextboxInSeletedShape() == false)
            {
                return false;
            }

            if (selectionType == AppModule.SelectionType.ObjInTextBox && mark.IsInTextBox() == false)
            {
                return false;
            }

            return true;
        }
    }
}
