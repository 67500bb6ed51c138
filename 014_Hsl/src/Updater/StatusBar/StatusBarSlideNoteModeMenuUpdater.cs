/*
 * Checks the slide-note mode menu item from the frame's status bar state. It reads as unchecked
 * when there is no current frame.
 */
namespace Hsl.Updater.StatusBar;

using Talretec.Controls.Widgets;
using Talretec.Controls.Views;

class StatusBarSlideNoteModeMenuUpdater : HslCheckableUpdater
{
    protected override bool OnIsChecked()
    {
        HslFrame? frame = HslApp.Instance.Current;
        if (frame == null)
        {
            return false;
        }

        return frame.StatusBarState.IsStatusBarSlideNoteMenu;
    }
}
