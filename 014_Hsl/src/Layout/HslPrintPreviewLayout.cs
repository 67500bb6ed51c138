/*
 * Print-preview variant of HslOtherLayout that reports the print-preview view style and builds its
 * view without ruler support.
 */
namespace Hsl.Layout
{
    public class HslPrintPreviewLayout : HslOtherLayout
    {
        public HslPrintPreviewLayout()
        {
        }

        /// <summary>
        /// Passes false for the ruler flag, unlike the note-master layout.
        /// </summary>
        public HslPrintPreviewLayout(HslLayoutManager layoutManager, Talretec.Controls.Manager.WorkspaceManager workspaceManager) :
            base(layoutManager, false, workspaceManager)
        {
        }

        public override int GetViewStyle()
        {
            return ((int)Hsl.Constant.ViewStyle.enumViewStylePrintPreview);
        }
    }
}
