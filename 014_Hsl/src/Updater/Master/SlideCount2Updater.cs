/*
 * Declares an HslCheckableUpdater subclass with no overrides; every member comes from that base.
 */
using Talretec.Controls.Widgets;

namespace Hsl.Updater.Master
{
    class SlideCount2Updater : HslCheckableUpdater
    {
    }
}
