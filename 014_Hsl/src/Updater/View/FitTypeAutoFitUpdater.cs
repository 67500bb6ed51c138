/*
 * Enables the autofit command through the shared IsEnableSelectTable check and inherits everything
 * else.
 */
using Hsl.Define;
using Hsl.Updater.Format;
using Hsl.Messenger;

namespace Hsl.Updater.View
{
    class FitTypeAutoFitUpdater : HslUpdater
    {
        protected override bool OnIsEnabled()
        {
            return IsEnableSelectObject.IsEnableSelectTable();
        }
    }
}
