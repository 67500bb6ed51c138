using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Hsl.Define;
using Hsl;
using HslAppModule;

namespace Hsl.Updater
{
    /// <summary>
    /// HslCheckableUpdater 클래스
    /// </summary>
    /// <remarks>
    /// "Checked" 인터페이스를 상속받은 Widget에 대한 Updater입니다.
    /// </remarks>
    class HslCheckableUpdater : HslUpdater
    {
        #region 함수

        /// <summary>
        /// OnUpdate() 함수를 재정의하여 추가 업데이트를 수행합니다.
        /// </summary>
        /// <param name="widget">업데이트를 수행할 컨트롤</param>
        /// <param name="flag">업데이트 플래그</param>
        protected override void OnUpdate(Widget widget, int flag)
        {
            // Widgets that cannot show a check mark are left unchanged.
            if (!(widget is ITalretecCheckable))
            {
                return;
            }

            (widget as ITalretecCheckable).IsChecked = OnIsChecked();
        }

        /// <summary>
        /// Checked 속성을 반환합니다.
        /// </summary>
        /// <returns>Checked 속성</returns>
        /// <remarks>
        /// widget 설정 파일 중 checkmark가 설정된 경우, 해당 ActionId를 사용하며. 이 외는 Derived 메서드를 참조합니다.
        /// </remarks>
        protected virtual bool OnIsChecked()
        {
            // With no current frame the check mark is cleared rather than left as it was.
            HslFrame moFrame = HslApp.Instance.Current;
            if (moFrame == null)
            {
                return false;
            }

            return moFrame.IsCheckedAction(this.ActionId);
        }
        #endregion
    }
}
