/*
 * Drives the text autofit selector: enablement follows the shared table-selection check, and the
 * selected index is the helper's current text-box autofit value.
 */
using Hsl.Define;
using Hsl.Updater.Format;
using Hsl.Messenger;

namespace Hsl.Updater.View
{
    class FitTextTypeAutoFitUpdater : HslSelectEditableUpdater
    {
        protected override bool OnIsEnabled()
        {
            return IsEnableSelectObject.IsEnableSelectTable();
        }

        /// <summary>
        /// Returns -1 without a frame or helper; otherwise the helper's autofit value is used
        /// directly as the index.
        /// </summary>
        protected override int OnGetSelectedIndex(string id)
        {
            var frame = HslApp.Instance.Current;
            if (frame == null)
                return -1;

            var helper = frame.GetUIHelper();
            if (helper == null)
                return -1;

            return helper.GetTextBoxAutoFit();
        }
    }
}
