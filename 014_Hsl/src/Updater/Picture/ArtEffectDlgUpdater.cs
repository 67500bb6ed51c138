/*
 * Declares an HslUpdater subclass with no overrides; all behaviour comes from the base.
 */
using Talretec.Controls;

using TalretecOfficeModule;
using HslAppModule;
using Talretec.Controls.Widgets;

namespace Hsl.Updater.Picture
{
    class ArtEffectDlgUpdater : HslUpdater
    {
    }
}
