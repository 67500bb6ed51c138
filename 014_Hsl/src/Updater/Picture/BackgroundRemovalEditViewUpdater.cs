/*
 * An empty HslCheckableUpdater subclass whose behaviour is entirely inherited from its base.
 */
using Talretec.Controls.Widgets;

namespace Hsl.Updater.Picture
{
    class BackgroundRemovalEditViewUpdater : HslCheckableUpdater
    {
    }
}
