/*
 * Declares an HslUpdater subclass with no overrides; all behaviour comes from the base.
 */
using Talretec.Controls.Widgets;

namespace Hsl.Updater.Master
{
    class CreateContentsPlaceholderUpdater : HslUpdater
    {
    }
}
