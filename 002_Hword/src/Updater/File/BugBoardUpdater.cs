/*
 * IsVisible returns true only when the framework option "EnableBugBoard" is set, and the base
 * visibility updater acts on that result.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Hword.Updater.File
{
    internal class BugBoardUpdater : HwordIsVisibleUpdater, IOptionalVisibility
    {
        public override bool IsVisible(Widget widget)
        {
            return widget.Engine.Framework.IsOption("EnableBugBoard");
        }
    }
}
