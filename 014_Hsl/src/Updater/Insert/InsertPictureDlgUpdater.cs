/*
 * An HslUpdater subclass with an empty body, relying wholly on its base.
 */
using Talretec.Controls.Widgets;

namespace Hsl.Updater.Insert
{
    class InsertPictureDlgUpdater : HslUpdater
    {
    }
}
