using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using Hsl.Util;

namespace Hsl.Updater.Shape
{
    /// <summary>
    /// Constructed empty; the effect updaters call DonCareMaker.Set on their panel before disabling
    /// the sub panel.
    /// </summary>
    class DonCareMaker
    {
        public DonCareMaker()
        {
        }
    }
}
