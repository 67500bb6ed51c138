/*
 * Wrap-text toggle whose enablement follows the shared IsEnableSelectTable check; its checked
 * state is inherited.
 */
using Hsl.Define;
using Hsl.Updater.Format;
using Hsl.Messenger;

namespace Hsl.Updater.View
{
    class WrapTextInShapeUpdater : HslCheckableUpdater
    {
        protected override bool OnIsEnabled()
        {
            return IsEnableSelectObject.IsEnableSelectTable();
        }
    }
}
