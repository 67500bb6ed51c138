/*
 * Holds the integer control id of a context or system menu item, set by the constructor and read
 * through CtrlId.
 */
namespace Talretec.Controls.Manager
{
    public sealed class ContextMenuSystemMenuItemInfo
    {
        public int ctrlId;
        public int CtrlId
        {
            get
            {
                return ctrlId;
            }
        }

        public ContextMenuSystemMenuItemInfo(int ctrlId)
        {
            this.ctrlId = ctrlId;
        }
    }
}
