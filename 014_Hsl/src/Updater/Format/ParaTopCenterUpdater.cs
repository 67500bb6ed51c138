/*
 * Drives the top-center vertical-alignment button. With horizontal text it shows the top-center
 * image and tooltip; with any other direction it shows left-middle, the rotated equivalent. Setup
 * passes CmdParaTopCenter and true to TextAlignVertBaseUpdater.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Hsl.Define;
using Hsl.Messenger;

namespace Hsl.Updater.Format
{
    class ParaTopCenterUpdater : TextAlignVertBaseUpdater
    {
        public ParaTopCenterUpdater()
            : base(UserActionID.CmdParaTopCenter, true)
        {
        }

        protected override void OnChangeImage(Button button)
        {
            // Any direction other than horizontal, vertical variants included, uses the
            // left-center image.
            if (GetTextDirection() == HslDef.TextVerticalType.TextVerticalType_Horiz)
            {
                button.Image = HslApp.ImageManager.GetImage("sm_cellaligncentertop.xaml");
            }
            else
            {
                button.Image = HslApp.ImageManager.GetImage("sm_cellalignleftcenter.xaml");
            }
        }

        /// <summary>
        /// Sets ToolTip rather than Caption, using the same horizontal test as the image.
        /// </summary>
        protected override void OnChangeCaption(Button button)
        {
            if (GetTextDirection() == HslDef.TextVerticalType.TextVerticalType_Horiz)
            {
                button.ToolTip = HslApp.StringManager.GetString("IDS_ParaTopCenter");
            }
            else
            {
                button.ToolTip = HslApp.StringManager.GetString("IDS_ParaLeftMiddle");
            }
        }
    }
}
