/*
 * Shows the widget only when TalroTo, LightSize and EnableYandexDisk are all on and
 * DisableOnlineService is off. The checks run in that order and stop at the first one that fails.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using System.Windows.Forms;

using static Talretec.Foundation.Interface.AttrType;

namespace Hword.Updater.File
{
    class YandexDiskDlgUpdater : HwordIsVisibleUpdater, IOptionalVisibility
    {
        public override bool IsVisible(Widget widget)
        {
            if (!widget.Engine.Framework.IsOption("TalroTo") ||
                !widget.Engine.Framework.IsOption("LightSize"))
                return false;
            
            if (!widget.Engine.Framework.IsOption("EnableYandexDisk"))
                return false;

            // DisableOnlineService hides the widget even when every required option is on.
            if (widget.Engine.Framework.IsOption("DisableOnlineService"))
                return false;

            return true;
        }
    }
}
