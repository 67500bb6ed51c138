using Talretec.Controls.Widgets;
using Hsl;
using Hsl.Define;
using HslAppModule;
using TalretecOfficeModule;

namespace Hsl.Updater
{
    /// <summary>
    /// ClipboardPasteAll용 업데이트 클래스
    /// </summary>
    /// <remarks>
    /// 클립보드리스트의 내용이 없는 경우 Disable함.
    /// </remarks>
    class ClipboardPasteAllUpdater : HslUpdater
    {
        #region 함수

        /// <summary>
        /// 컨트롤의 활성화를 위한 조건을 확인합니다.
        /// </summary>
        /// <returns>활성성 조건을 만족하면, true, 아니면 false</returns>
        protected override bool OnIsEnabled()
        {
            // The same checks as ClipboardListUpdater, kept separately because this class derives
            // from HslUpdater directly.
            if (!base.OnIsEnabled())
            {
                return false;
            }

            HslFrame moFrame = HslApp.Instance.Current;
            if (moFrame == null)
            {
                return false;
            }

            if (moFrame.LayoutManager == null)
            {
                return false;
            }

            // Layout type 2 disables paste-all just as it does the clipboard list.
            if (moFrame.LayoutManager.GetActiveLayoutType() == 2)
            {
                return false;
            }

            // 클립보드에 내용이 없으면(꺼진 상태이면) 비활성화 시킴.
            if (ClipboardManagerProxy.GetInstance().GetItemCount() <= 0)
            {
                return false;
            }


            return true;
        }
        #endregion
    }
}
