using Talretec.Controls.Widgets;
using Hsl;
using Hsl.Define;
using HslAppModule;
using TalretecOfficeModule;

namespace Hsl.Updater
{
    /// <summary>
    /// ClipboardList용 업데이트 클래스
    /// </summary>
    class ClipboardListUpdater : HslUpdater
    {
        #region 함수

        /// <summary>
        /// 컨트롤의 활성화를 위한 조건을 확인합니다.
        /// </summary>
        /// <returns>활성성 조건을 만족하면, true, 아니면 false</returns>
        protected override bool OnIsEnabled()
        {
            // Base conditions come first, so a subclass can only narrow enabling, never widen it.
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

            // Layout type 2 disables the clipboard list, in addition to type 0 which the base
            // updater already treats as no layout.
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
