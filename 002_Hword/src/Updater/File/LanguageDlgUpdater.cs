using Talretec.Controls;


using Talretec.Controls.Widgets;
using static Talretec.Foundation.Interface.AttrType;

namespace Hword.Updater.File
{
    class LanguageDlgUpdater : HwordIsVisibleUpdater, IOptionalVisibility
    {
        /// <summary>
        /// Visible only when the "TalroTo" option is on.
        /// </summary>
        public override bool IsVisible(Widget widget)
        {
            if (!widget.Engine.Framework.IsOption("TalroTo"))
                return false;

            return true;
        }
    }
}
