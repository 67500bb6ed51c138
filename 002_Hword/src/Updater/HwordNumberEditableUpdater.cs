using System.Collections.Generic;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HwordAppModule;

namespace Hword.Updater
{
    /// <summary>
    /// 숫자 입력 컨트롤 업데이터
    /// </summary>
    internal class HwordNumberEditableUpdater : HwordUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            ITalretecNumberEditable numberEditable = widget as ITalretecNumberEditable;
            if (numberEditable == null)
                return;

            KeyValuePair<bool, float> value = OnGetValue();

            // A value the helper cannot report shows as "don't care", and the previous number is
            // kept.
            if (value.Key == true)
                numberEditable.Value = value.Value;
            else
                numberEditable.IsDontCare = true;

            // If the action manager does not handle the action, the control stays enabled.
            numberEditable.IsEnabled = OnIsEnable();
        }

        protected virtual KeyValuePair<bool, float> OnGetValue()
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            // Returns (false, 0) when the frame or the UI helper is missing, which displays as
            // "don't care".
            if (frame == null)
                return new KeyValuePair<bool, float>(false, 0);

            HwordUIHelper uiHelper = frame.FrameProxy.GetUIHelper();
            if (uiHelper == null)
                return new KeyValuePair<bool, float>(false, 0);

            return uiHelper.GetValue(ActionID);
        }
        ///  실행 가능 여부를 리턴한다.
        protected virtual bool OnIsEnable()
        {
            bool bEnable = false;
            bool bChecked = false;

            if (HwordActionManager.GetInstance().UpdateAction(HwordFrameManager.Instance.ActiveFrame.Marker, HwordFrameManager.Instance.ActiveFrame.ActiveView.GetViewProxy(), HwordFrameManager.Instance.ActiveFrame.Document, ActionID, ref bEnable, ref bChecked))
                return bEnable;

            return true;
        }
    }
}
