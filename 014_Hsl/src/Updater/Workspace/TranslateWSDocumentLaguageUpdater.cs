/*
 * Acts only on combo widgets: null or non-combo widgets return at once, and otherwise the combo's
 * selected item is queried.
 */
using Talretec.Controls.Widgets;
using HslAppModule;

namespace Hsl.Updater.Workspace
{
    class TranslateWSDocumentLaguageUpdater : HslUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            Combo combo = widget as Combo;
            if (combo == null)
                return;

            combo.GetSelectedItem();
        }
    }
}
