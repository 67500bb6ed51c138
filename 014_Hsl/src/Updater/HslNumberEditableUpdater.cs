using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Hsl;
using Hsl.Define;
using HslAppModule;
using System.Collections.Generic;

namespace Hsl.Updater
{
    /// <summary>
    /// HslNumberEditableUpdater 클래스
    /// </summary>
    /// <remarks>
    /// NumberEditable 인터페이스를 상속받은 Widget에 대한 Updater입니다.
    /// ActionId로 값을 조회하고, 없으면 값을 설정하지 않고 IsDontCare를 설정합니다.
    /// </remarks>
    class HslNumberEditableUpdater : HslUpdater
    {
        #region 함수

        /// <summary>
        /// OnUpdate() 함수를 재정의하여 추가 업데이트를 수행합니다.
        /// </summary>
        /// <param name="widget">업데이트를 수행할 컨트롤</param>
        /// <param name="flag">업데이트 플래그</param>
        protected override void OnUpdate(Widget widget, int flag)
        {
            // Widgets that cannot hold a number are left unchanged.
            if (!(widget is ITalretecNumberEditable))
            {
                return;
            }

            ITalretecNumberEditable editable = widget as ITalretecNumberEditable;
            KeyValuePair<bool, float> pair = this.OnGetValue();
            // When no value is available, the previous Value is kept and the control is only
            // marked as mixed.
            if (pair.Key)
            {
                editable.Value = pair.Value;
            }
            else
            {
                editable.IsDontCare = true;
            }
        }

        /// <summary>
        /// 값을 반환합니다.
        /// </summary>
        /// <returns>값 여부, 값</returns>
        /// <remarks>ActionId를 사용하여 값을 조회합니다.</remarks>
        protected virtual KeyValuePair<bool, float> OnGetValue()
        {
            // A missing frame or UI helper reports no value, so the widget becomes "don't care"
            // instead of showing 0.
            HslFrame moFrame = HslApp.Instance.Current;
            if (moFrame == null)
            {
                return new KeyValuePair<bool, float>(false, 0);
            }

            HslUIHelper pkHelper = moFrame.GetUIHelper();
            if (pkHelper == null)
            {
                return new KeyValuePair<bool, float>(false, 0);
            }

            return pkHelper.GetValue(this.ActionId);
        }
        #endregion
    }
}
