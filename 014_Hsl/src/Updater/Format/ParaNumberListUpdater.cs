/*
 * Selects the paragraph-numbering gallery entry that matches the current text, using the UI
 * helper's bullet-list index for this updater's action.
 */
using Talretec.Controls.Widgets;
using Hsl.Define;
using Hsl.Messenger;

namespace Hsl.Updater.Format
{
    class ParaNumberListUpdater : HslSelectEditableUpdater
    {
        /// <summary>
        /// Returns -1 when no frame or helper exists; the id argument is not consulted, and the
        /// index comes from ActionId.
        /// </summary>
        protected override int OnGetSelectedIndex(string id)
        {
            var frame = HslApp.Instance.Current;
            if (frame == null)
                return -1;

            var helper = frame.GetUIHelper();
            if (helper == null)
                return -1;

            int index = helper.GetBulletListIndex(ActionId);
            return index;
        }
    }
}
