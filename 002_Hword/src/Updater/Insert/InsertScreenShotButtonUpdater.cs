/*
 * InsertScreenShotButtonUpdater hides its control when the DisableScreenshot option is set.
 * ConvertPictureToOfficeDlgUpdater always reports its control as not visible.
 */
using Talretec.Controls.Widgets;
using Talretec.Controls;
using static Talretec.Controls.Framework;

namespace Hword.Updater.Insert
{
    class InsertScreenShotButtonUpdater : HwordIsVisibleUpdater, Talretec.Controls.IOptionalVisibility
    {
        public override bool IsVisible(Talretec.Controls.Widgets.Widget widget)
        {
            // Reads the application framework, so the widget argument is not used.
            return !HwordApp.Framework.IsOption("DisableScreenshot");
        }
    }

    class ConvertPictureToOfficeDlgUpdater : HwordIsVisibleUpdater, Talretec.Controls.IOptionalVisibility
    {
        public override bool IsVisible(Talretec.Controls.Widgets.Widget widget)
        {
            return false;
        }
    }
}
