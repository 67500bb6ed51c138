/*
 * Base for the dictionary context-menu updaters. Its static fields are shared by every subclass.
 */
using Hword.Util;

namespace Hword.Updater.DicSearch
{
    class DicCtrlContextMenuUpdater : HwordUpdater
    {
        /// <summary>
        /// These three fields are written by SelectDicUpdater's context-menu handler and read by
        /// each menu item updater.
        /// </summary>
        protected static Talretec.Office.Controls.Native.DicCtrlViewStyle enableStyle;
        protected static Talretec.Office.Controls.Native.DicCtrlViewStyle checkStyle;
        protected static Talretec.Controls.Views.ContextMenu contextMenu;
    }
}
