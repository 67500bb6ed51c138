/*
 * On each update, gives a combo widget a selection by choosing its first entry when nothing is
 * selected.
 */
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using AttrType = Talretec.Foundation.Interface.AttrType;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;

namespace Hsl.Updater.Shape
{
    class HorizMeasureFromUpdater : HslUpdater
    {
        protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
        {
            Talretec.Controls.Widgets.Combo combo = widget as Talretec.Controls.Widgets.Combo;
            if(combo == null)
            {
                return;
            }

            // An index of -1 means nothing is selected. An existing choice is kept, and widgets
            // that are not combos are ignored.
            if(combo.SelectedIndex == -1)
            {
                combo.SelectedIndex = 0;
            }
        }
    }
}
