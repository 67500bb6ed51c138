using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Hsl;
using HslAppModule;
using System.Collections.Generic;

namespace Hsl.Updater
{
    /// <summary>
    /// HslMultiSelectEditableUpdater 클래스
    /// </summary>
    /// <remarks>
    /// Selectable과 Update을 상속받은 Widget에 대한 Updater
    /// </remarks>
    internal abstract class HslMultiSelectEditableUpdater : HslUpdater
    {
        #region 함수

        /// <summary>
        /// OnUpdate() 함수를 재정의하여 추가 업데이트를 수행합니다.
        /// </summary>
        /// <param name="widget">업데이트를 수행할 컨트롤</param>
        /// <param name="flag">업데이트 플래그</param>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (!(widget is ITalretecMultiSelectEditable))
            {
                return;
            }

            ITalretecMultiSelectEditable editable = widget as ITalretecMultiSelectEditable;

            // Items are enabled or disabled before selecting, so the selection is applied to the
            // final item states.
            this.OnEnabledItem(editable);

            // OnGetSelectedIndexes is called with the widget's Id, letting one updater serve
            // several widgets.
            editable.SelectedIndexes = this.OnGetSelectedIndexes(editable.Id);
        }

        /// <summary>
        /// 하위 클래스에서 Update를 위한 SelectIndexes를 반환하도록 구현합니다.
        /// </summary>
        /// <param name="id">업데이트를 수행할 컨트롤의 Id</param>
        /// <returns>SelectIndex 정보</returns>
        protected abstract IList<int> OnGetSelectedIndexes(string id);

        /// <summary>
        /// 하위 클래스에서 MultiSelectable widget에 대한 처리를 구현합니다.
        /// </summary>
        /// <param name="selectEditable"> MultiSelectable widget</param>
        protected virtual void OnEnabledItem(ITalretecMultiSelectEditable selectEditable)
        {
        }
        #endregion
    }
}
