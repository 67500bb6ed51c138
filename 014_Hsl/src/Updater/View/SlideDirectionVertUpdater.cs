/*
 * Checks the vertical slide-direction item when the frame reports the PageDirectionVert action as
 * checked, and leaves it unchecked when no frame exists.
 */
using Hsl.Define;
using Hsl.Messenger;

namespace Hsl.Updater.View
{
    class SlideDirectionVertUpdater : HslCheckableUpdater
    {
        protected override bool OnIsChecked()
        {
            var frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            return frame.IsCheckedAction(UserActionID.PageDirectionVert);
        }
    }
}
