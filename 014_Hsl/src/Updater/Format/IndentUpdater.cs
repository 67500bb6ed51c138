/*
 * Declares two updaters, for indent and outdent, that both answer true to IsDisableUpdate and
 * override nothing else.
 */
using Hsl.Define;
using Hsl.Messenger;

namespace Hsl.Updater.Format
{
    class IndentUpdater : HslUpdater
    {
        protected override bool IsDisableUpdate()
        {
            // Returns true unconditionally, whatever the selection or frame state.
            return true;
        }
    }

    class OutdentUpdater : HslUpdater
    {
        protected override bool IsDisableUpdate()
        {
            return true;
        }
    }
}
