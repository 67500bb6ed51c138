/*
 * Drives the bottom-alignment button, whose image, caption and help-tooltip text all switch on the
 * base's text direction. With horizontal text the button reads as bottom; with any other direction
 * it reads as right and uses the right-top image. The help tooltip caption uses the same string
 * keys as the button caption, and the description is fetched for the toolbar container type. The
 * base receives CmdParaBottomCenter and false.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Hsl.Define;
using Hsl.Messenger;

namespace Hsl.Updater.Format
{
    class ParaBottomUpdater : TextAlignVertBaseUpdater
    {
        public ParaBottomUpdater()
            : base(UserActionID.CmdParaBottomCenter, false)
        {
        }

        /// <summary>
        /// Horizontal text gets the bottom image; every other direction gets the right-top cell
        /// image.
        /// </summary>
        protected override void OnChangeImage(Button button)
        {
            if (GetTextDirection() == HslDef.TextVerticalType.TextVerticalType_Horiz)
            {
                button.Image = HslApp.ImageManager.GetImage("sm_parabottom.xaml");
            }
            else
            {
                button.Image = HslApp.ImageManager.GetImage("sm_cellalignrighttop.xaml");
            }
        }

        /// <summary>
        /// Unlike the center variants, this sets Caption, not ToolTip, using the same horizontal
        /// test.
        /// </summary>
        protected override void OnChangeCaption(Button button)
        {
            if (GetTextDirection() == HslDef.TextVerticalType.TextVerticalType_Horiz)
            {
                button.Caption = HslApp.StringManager.GetString("IDS_ParaBottom");
            }
            else
            {
                button.Caption = HslApp.StringManager.GetString("IDS_Right");
            }
        }

        /// <summary>
        /// Returns the same strings as OnChangeCaption, so the help tooltip title matches the
        /// button caption.
        /// </summary>
        protected override string GetHelpTooltipCaption(Button button)
        {
            if (GetTextDirection() == HslDef.TextVerticalType.TextVerticalType_Horiz)
            {
                return HslApp.StringManager.GetString("IDS_ParaBottom");
            }
            return HslApp.StringManager.GetString("IDS_Right");
        }
        /// <summary>
        /// Description strings are requested with ContainerType.ToolBar, whatever container the
        /// button is actually in.
        /// </summary>
        protected override string GetHelpTooltipDesc(Button button)
        {
            if (GetTextDirection() == HslDef.TextVerticalType.TextVerticalType_Horiz)
            {
                return HslApp.StringManager.GetString("IDS_ParaBottom_Desc", ContainerType.ToolBar);
            }
            return HslApp.StringManager.GetString("IDS_ParaRight_Desc", ContainerType.ToolBar);
        }
    }
}
