/*
 * Drives the middle-center vertical-alignment button. It overrides only the image, loading the
 * same center-center image for horizontal text and for every other direction, and passes
 * CmdParaMiddleCenter and true to its base.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Hsl.Define;
using Hsl.Messenger;

namespace Hsl.Updater.Format
{
    class ParaMiddleCenterUpdater : TextAlignVertBaseUpdater
    {
        public ParaMiddleCenterUpdater()
            : base(UserActionID.CmdParaMiddleCenter, true)
        {
        }

        protected override void OnChangeImage(Button button)
        {
            // Both branches load one image, so the button looks the same in any text direction.
            if (GetTextDirection() == HslDef.TextVerticalType.TextVerticalType_Horiz)
            {
                button.Image = HslApp.ImageManager.GetImage("sm_cellaligncentercenter.xaml");
            }
            else
            {
                button.Image = HslApp.ImageManager.GetImage("sm_cellaligncentercenter.xaml");
            }
        }
    }
}
