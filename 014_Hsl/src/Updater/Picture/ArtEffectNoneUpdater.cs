/*
 * Copies the frame's checked state for this updater's ActionId onto its widget. A checkable widget
 * gets IsChecked directly. A select-editable widget selects index 0 when checked and -1 when not.
 * OnIsChecked is virtual and answers false when no frame is current.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Hsl.Updater.Picture
{
    class ArtEffectNoneUpdater : HslUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            // The checkable test runs first, so a widget implementing both interfaces is treated
            // as checkable; any other widget is left unchanged.
            if (widget is ITalretecCheckable)
            {
                ITalretecCheckable checkable = (ITalretecCheckable)(widget as ITalretecCheckable);
                checkable.IsChecked = OnIsChecked();
            }
            else if (widget is ITalretecSelectEditable)
            {
                ITalretecSelectEditable editable = (ITalretecSelectEditable)(widget as ITalretecSelectEditable);
                if (OnIsChecked())
                {
                    editable.SelectedIndex = 0;
                }
                else
                {
                    editable.SelectedIndex = -1;
                }
            }
        }

        protected virtual bool OnIsChecked()
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            return frame.IsCheckedAction(ActionId);
        }
    }
}
