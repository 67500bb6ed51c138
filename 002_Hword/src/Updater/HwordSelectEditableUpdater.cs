using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using System;

namespace Hword.Updater
{
    /// <summary>
    /// 실행 가능 여부 및 단축 키를 갱신하기 위한 기본 업데이터
    /// </summary>
    internal abstract class HwordSelectEditableUpdater : HwordUpdater
    {
        #region Protected
        /// <summary>
        /// On update 호출로 UI 갱신한다.
        /// </summary>
        protected abstract int OnGetSelectedIndex(string id);

        protected override void OnUpdate(Widget widget, int flag)
        {
            ITalretecSelectEditable selectEditable = widget as ITalretecSelectEditable;

            if (selectEditable == null)
                return;

            OnInit(widget);
            selectEditable.IsEnabled = OnIsEnabled();
            // The selection index is written every time, including -1.
            selectEditable.SelectedIndex = OnGetSelectedIndex(selectEditable.Id);
        }

        protected virtual void OnInit(Widget widget)
        {
        }

        protected virtual int GetSelectedIndex(int ctrlID)
        {
            HwordAppModule.HwordUIHelper uiHelper = HwordFrame.GetUIHelper();
            if (uiHelper == null)
                return -1;

            Nullable<int> index = uiHelper.GetSelctionIndex(ctrlID);
            // A null result from the helper means no selection.
            return index.HasValue ? index.Value : -1;
        }

        #endregion Protected
    }
}
