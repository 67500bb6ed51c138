/*
 * Drives the word-art line-option selector, which applies only when the selection's text direction
 * is one of the word-art variants. The selected index comes from which word-art action the frame
 * reports as checked, and enablement requires the base to allow it, no chart form to be selected,
 * and a word-art direction.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Hsl.Define;
using Hsl.Messenger;

namespace Hsl.Updater.Format
{
    class TextLineOptionUpdater : HslSelectEditableUpdater
    {
        /// <summary>
        /// Returns 0 for word-art vertical, 1 for its right-to-left variant, and -1 when neither is
        /// checked or no frame exists.
        /// </summary>
        protected override int OnGetSelectedIndex(string id)
        {
            var frame = HslApp.Instance.Current;
            if (frame == null)
                return -1;

            // The left-to-right action is tested first, so if both were checked the result would
            // be 0.
            if (frame.IsCheckedAction(UserActionID.CmdTextDirectionWordArtVertical))
                return 0;
            else if (frame.IsCheckedAction(UserActionID.CmdTextDirectionWordArtVerticalRtl))
                return 1;

            return -1;
        }

        protected override bool OnIsEnabled()
        {
            // The base's enablement is a precondition; this override can only narrow it.
            if (!base.OnIsEnabled())
                return false;

            var frame = HslApp.Instance.Current;
            if (frame != null)
            {
                var helper = frame.GetUIHelper();
                if (helper != null)
                {
                    // -1 means no chart form; any other value disables the option straight away.
                    int chartForm = helper.GetSelectedChartForm();
                    if (chartForm != -1)
                        return false;

                    HslDef.TextVerticalType textDirection = GetTextDirection();
                    if (textDirection == HslDef.TextVerticalType.TextVerticalType_WordArtVert ||
                        textDirection == HslDef.TextVerticalType.TextVerticalType_WordArtVertRtl)
                        return true;
                }
            }

            // Reached when the frame or helper is missing or the direction is not word-art, so the
            // default is disabled.
            return false;
        }

        /// <summary>
        /// Falls back to NotVert without a frame or helper; otherwise it casts the helper's integer
        /// to the enum.
        /// </summary>
        private HslDef.TextVerticalType GetTextDirection()
        {
            var frame = HslApp.Instance.Current;
            if (frame == null)
                return HslDef.TextVerticalType.TextVerticalType_NotVert;

            var helper = frame.GetUIHelper();
            if (helper == null)
                return HslDef.TextVerticalType.TextVerticalType_NotVert;

            return (HslDef.TextVerticalType)helper.GetTextDirection();
        }
    }
}
