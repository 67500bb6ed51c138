/*
 * Decides the widget's visibility from framework options alone; no document or selection state is
 * read.
 */
using Talretec.Controls;

using Talretec.Controls.Widgets;
using Microsoft.Win32;

using static Talretec.Foundation.Interface.AttrType;

namespace Hword.Updater.File
{
    class MellevanConnectDlgUpdater : HwordIsVisibleUpdater, IOptionalVisibility
    {
        /// <summary>
        /// Needs TalroTo, LightSize and TFCloud all on; DisableOnlineService hides it regardless.
        /// </summary>
        public override bool IsVisible(Widget widget)
        {
            // If any one of the three options is missing, this returns false before
            // DisableOnlineService is read.
            if (!widget.Engine.Framework.IsOption("TalroTo") ||
                !widget.Engine.Framework.IsOption("LightSize") ||
                !widget.Engine.Framework.IsOption("TFCloud"))
                return false;

            if (widget.Engine.Framework.IsOption("DisableOnlineService"))
                return false;

            return true;
        }
    }
}
