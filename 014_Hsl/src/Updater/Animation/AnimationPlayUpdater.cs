/*
 * Declares an updater for animation play that adds nothing to HslUpdater.
 */
using TalretecParameterSetModule;
using HslAppModule;
using Talretec.Controls.Widgets;

namespace Hsl.Updater.Animation
{
    class AnimationPlayUpdater : HslUpdater
    {
        public AnimationPlayUpdater()
        {
        }
    }
}
