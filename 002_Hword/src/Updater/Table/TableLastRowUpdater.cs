/*
 * Checkable table option whose state comes from HwordCheckableUpdater's OnUpdate. The override
 * calls the base first, so the inherited check state is applied before anything else runs.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Hword.Updater.Table
{
    class TableLastRowUpdater : HwordCheckableUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            base.OnUpdate(widget, flag);

            Check check = widget as Check;
            if (check != null)
            {
                HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            }
        }
    }
}
