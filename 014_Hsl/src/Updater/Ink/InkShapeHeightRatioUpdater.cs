namespace Hsl.Updater.Ink;

using System;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using HslAppModule;

/// <summary>
/// Height ratio spin; at 100 percent it caps the ratio against the first ink height.
/// </summary>
class InkShapeHeightRatioUpdater : HslNumberEditableUpdater
{
    /// 
    /// widget에게 UpdateUI를 요청하는 시점 (OnUpdateUI 직후)
    /// 컨트롤러에 따라 세부 구현이 달라지는 경우 별도의 Updater를 파생시킨다.
    /// (ex : TreeListTextUpdater, ToggleCheckUpdater)
    /// 
    protected override void OnUpdate(Widget widget, int flag)
    {
        if (!(widget is ITalretecNumberEditable))
        {
            return;      // ITalretecNumberEditable을 상속하지 않으면 반환한다.
        }

        var spin = widget as Spin;
        if (spin == null)
        {
            return;
        }

        HslFrame? frame = HslApp.Instance.Current;
        if (frame == null)
        {
            return;
        }

        var uiHelper = frame.GetUIHelper();
        if (uiHelper == null)
        {
            return;
        }

        base.OnUpdate(widget, flag);        // 값을 일단 가져온다.
        // Max is recomputed only at exactly 100; e.g. height 360017.56 gives Truncate(36001756 /
        // 360017.56 * 100) = 10000.
        if (spin.Value == 100.0)
        {
            var height = uiHelper.GetFirstInkHeight();
            spin.Max = Math.Truncate(36001756.0f / height * 100.0f);
        }
    }
}
