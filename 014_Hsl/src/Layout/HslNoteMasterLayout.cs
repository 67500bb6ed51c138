/*
 * Note-master variant of HslOtherLayout that reports the note-master view style and turns ruler
 * support on.
 */
namespace Hsl.Layout
{
    public class HslNoteMasterLayout : HslOtherLayout
    {
        public HslNoteMasterLayout()
        {
        }

        /// <summary>
        /// Passes true for the ruler flag, so the hosted scroll view is built with ruler support.
        /// </summary>
        public HslNoteMasterLayout(HslLayoutManager layoutManager, Talretec.Controls.Manager.WorkspaceManager workspaceManager)
            : base(layoutManager, true, workspaceManager)
        {
        }

        public override int GetViewStyle()
        {
            return (int)Hsl.Constant.ViewStyle.enumViewStyleNoteMaster;
        }
    }
}
