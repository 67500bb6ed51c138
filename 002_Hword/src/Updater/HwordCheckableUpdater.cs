using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HwordAppModule;

namespace Hword.Updater
{
    /// <summary>
    /// 체크 가능한 컨트롤에 대한 업데이터
    /// </summary>
    internal class HwordCheckableUpdater : HwordUpdater
    {
        #region Private
        protected override void OnUpdate(Widget widget, int flag)
        {
            ITalretecCheckable checkable = widget as ITalretecCheckable;
            if (checkable == null)
                return;

            // Checked state is always written and enabling is never touched here, so it keeps the
            // value from Update.
            checkable.IsChecked = OnIsChecked();
        }

        /// <summary>
        /// 체크 상태인지 여부
        /// </summary>
        /// <returns></returns>
        protected virtual bool OnIsChecked()
        {
            // A widget without a command can never be checked.
            if (ActionID == 0)
                return false;

            bool bEnable = false;
            bool bChecked = false;
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;

            if (HwordActionManager.GetInstance().UpdateAction(HwordFrameManager.Instance.ActiveFrame.Marker, HwordFrameManager.Instance.ActiveFrame.ActiveView.GetViewProxy(), HwordFrameManager.Instance.ActiveFrame.Document, ActionID, ref bEnable, ref bChecked))
                return bChecked;

            return false;
        }
        #endregion Private
    }
}
