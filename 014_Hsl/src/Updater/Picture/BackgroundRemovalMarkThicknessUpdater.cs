/*
 * An HslNumberEditableUpdater subclass with an empty body, inheriting every member.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

using HslAppModule;

namespace Hsl.Updater.Picture
{
    class BackgroundRemovalMarkThicknessUpdater : HslNumberEditableUpdater
    {
    }
}
