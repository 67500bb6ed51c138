/*
 * Drives the bottom-center vertical-alignment button. Its image and tooltip follow the base's
 * reported text direction: with horizontal text it shows bottom-center, and with any other
 * direction it shows right-middle, the rotated equivalent. Setup passes CmdParaBottomCenter and
 * true to TextAlignVertBaseUpdater.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Hsl.Define;
using Hsl.Messenger;

namespace Hsl.Updater.Format
{
    class ParaBottomCenterUpdater : TextAlignVertBaseUpdater
    {
        public ParaBottomCenterUpdater()
            : base(UserActionID.CmdParaBottomCenter, true)
        {
        }

        /// <summary>
        /// Any direction other than horizontal, vertical variants included, takes the right-center
        /// image.
        /// </summary>
        protected override void OnChangeImage(Button button)
        {
            if (GetTextDirection() == HslDef.TextVerticalType.TextVerticalType_Horiz)
            {
                button.Image = HslApp.ImageManager.GetImage("sm_cellaligncenterbottom.xaml");
            }
            else
            {
                button.Image = HslApp.ImageManager.GetImage("sm_cellalignrightcenter.xaml");
            }
        }

        /// <summary>
        /// Sets the ToolTip rather than the Caption; the string key follows the same horizontal
        /// test as the image.
        /// </summary>
        protected override void OnChangeCaption(Button button)
        {
            if (GetTextDirection() == HslDef.TextVerticalType.TextVerticalType_Horiz)
            {
                button.ToolTip = HslApp.StringManager.GetString("IDS_ParaBottomCenter");
            }
            else
            {
                button.ToolTip = HslApp.StringManager.GetString("IDS_ParaRightMiddle");
            }
        }
    }
}
