/*
 * Gives a combo widget its first entry on update whenever it has no selection. Other widgets are
 * ignored.
 */
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using AttrType = Talretec.Foundation.Interface.AttrType;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;

namespace Hsl.Updater.Shape
{
    class VertMeasureFromUpdater : HslUpdater
    {
        protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
        {
            Talretec.Controls.Widgets.Combo combo = widget as Talretec.Controls.Widgets.Combo;
            if (combo == null)
            {
                return;
            }

            // A selection of -1 is replaced with 0, and any index already chosen is left as it is.
            if (combo.SelectedIndex == -1)
            {
                combo.SelectedIndex = 0;
            }
        }
    }
}
