/*
 * Updates the numbering toggle button: the base sets its checked state, then the button image is
 * mirrored for right-to-left paragraphs.
 */
using Talretec.Controls.Widgets;
using Hsl.Define;
using Hsl.Messenger;

namespace Hsl.Updater.Format
{
    class ToggleParaNumberUpdater : HslCheckableUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            // Runs first so the checked state is applied even if the frame or helper is missing
            // below.
            base.OnUpdate(widget, flag);

            var buttonImage = widget as Button;
            if (buttonImage == null)
                return;

            var frame = HslApp.Instance.Current;
            if (frame == null)
                return;

            var helper = frame.GetUIHelper();
            if (helper == null)
                return;

            // The flip is recomputed on each update from the helper's paragraph-direction check.
            buttonImage.IsFlip = helper.IsTextParaRTL();
        }
    }
}
