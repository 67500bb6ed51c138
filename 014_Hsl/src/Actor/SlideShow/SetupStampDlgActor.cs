/*
 * Setup-show dialog actor whose constructor turns IsSetupStamp on, so its dialog set carries
 * STAMP_VISIBLE.
 */
using Hsl.Dlg;
using Talretec.Controls;
using Hsl.Define;

using HslAppModule;

namespace Hsl.Actor.SlideShow
{
    class SetupStampDlgActor : SetupShowDlgActor
    {
        public SetupStampDlgActor()
            : base()
        {
            IsSetupStamp = true;
        }
    }
}
