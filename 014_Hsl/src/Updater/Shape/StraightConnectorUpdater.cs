using Hsl.Define;
using HslAppModule;
using Talretec.Controls.Widgets;

namespace Hsl.Updater.Shape
{
    /// <summary>
    /// Checked-state updater for the straight connector command; all behaviour comes from
    /// HslCheckableUpdater.
    /// </summary>
    class StraightConnectorUpdater : HslCheckableUpdater
    {
        public StraightConnectorUpdater()
        {
        }
    }
}
