/*
 * Declares a checkable updater for animation preview that keeps all of HslCheckableUpdater's
 * behavior.
 */
using Talretec.Foundation.Interface;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;
using HslAppModule;

namespace Hsl.Updater.Animation
{
    class AnimationPreviewCheckUpdater : HslCheckableUpdater
    {
        public AnimationPreviewCheckUpdater()
        {
        }
    }
}
