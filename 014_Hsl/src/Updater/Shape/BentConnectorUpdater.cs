/*
 * Checkable updater that inherits all its behaviour unchanged from HslCheckableUpdater.
 */
using Hsl.Define;
using HslAppModule;
using Talretec.Controls.Widgets;

namespace Hsl.Updater.Shape
{
    class BentConnectorUpdater : HslCheckableUpdater
    {
        public BentConnectorUpdater()
        {
        }
    }
}
