/*
 * Both classes have the same IsVisible body. It reads the option from HwordApp.Framework rather
 * than from the widget's engine, so the widget argument is not used.
 */
using Talretec.Controls.Widgets;
using Talretec.Controls;
using static Talretec.Controls.Framework;

namespace Hword.Updater.Insert
{
    /// <summary>
    /// Both updaters hide their control when the TalroTo option is set.
    /// </summary>
    class ImportCharactersFromPictureDlgUpdater : HwordIsVisibleUpdater, Talretec.Controls.IOptionalVisibility
    {
        /// <summary>
        /// Same check as ImportCharactersFromPictureUpdater below, so a change to one should be
        /// made to both.
        /// </summary>
        public override bool IsVisible(Talretec.Controls.Widgets.Widget widget)
        {
            return !HwordApp.Framework.IsOption("TalroTo");
        }
    }

    class ImportCharactersFromPictureUpdater : HwordIsVisibleUpdater, Talretec.Controls.IOptionalVisibility
    {
        public override bool IsVisible(Talretec.Controls.Widgets.Widget widget)
        {
            return !HwordApp.Framework.IsOption("TalroTo");
        }
    }
}
