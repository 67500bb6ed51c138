using Talretec.Controls;

using Talretec.Controls.Widgets;
using Microsoft.Win32;

using static Talretec.Foundation.Interface.AttrType;

namespace Hword.Updater.File
{
    class SendToTalkafeUpdater : HwordIsVisibleUpdater, IOptionalVisibility
    {
        /// <summary>
        /// Hidden when TalroTo and LightSize are both on, or when online services are disabled.
        /// </summary>
        public override bool IsVisible(Widget widget)
        {
            if (widget.Engine.Framework.IsOption("TalroTo") &&
                widget.Engine.Framework.IsOption("LightSize"))
                return false;

            if (widget.Engine.Framework.IsOption("DisableOnlineService"))
                return false;

            return true;
        }
    }
}
