using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Office.Util;
using TalretecOfficeModule;
using TalretecParameterSetModule;

namespace Hsl.Actor.Addon
{
    /// <summary>
    /// 1. 위젯이 가진 AID 문자열 정보를 이용합니다.
    /// 2. AID값을 이용하여, 액션 ID를 구합니다. 
    /// 3. 구해진 액션ID를 이용하여 액션을 실행합니다. 
    /// </summary>
    class AddonActionActor : HslFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            Widget widget = args.Sender;
            if (widget == null)
                return false;

            WidgetAutomationInfo info = widget.AutomationInfo as WidgetAutomationInfo;
            if (info == null)
                return false;

            // The widget's Aid string is mapped to an action id; zero or negative means no action,
            // and nothing runs.
            int actionId = AddonActionManagerProxy.GetActionId(info.Aid);
            if (actionId <= 0)
                return false;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            return frame.ExecuteAction(actionId);
        }

        /// <summary>
        /// Always enabled, so the button can be clicked even when no frame or action is available;
        /// OnRun then returns false.
        /// </summary>
        protected override bool OnIsEnabled(HslCommand command)
        {
            // 항상 버튼은 누를 수 있어야한다.
            return true;
        }
    }
}
