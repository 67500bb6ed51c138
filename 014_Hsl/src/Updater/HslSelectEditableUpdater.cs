using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Hsl;
using HslAppModule;

namespace Hsl.Updater
{
    /// <summary>
    /// HslSelectEditableUpdater 클래스
    /// </summary>
    /// <remarks>
    /// Selectable과 Update을 상속받은 Widget에 대한 Updater
    /// </remarks>
    internal abstract class HslSelectEditableUpdater : HslUpdater
    {
        #region 함수

        /// <summary>
        /// OnUpdate() 함수를 재정의하여 추가 업데이트를 수행합니다.
        /// </summary>
        /// <param name="widget">업데이트를 수행할 컨트롤</param>
        /// <param name="flag">업데이트 플래그</param>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (!(widget is ITalretecSelectEditable))
            {
                return;
            }

            // OnInit runs before the index is read, so a subclass can fill the items that the
            // index refers to.
            this.OnInit(widget);

            ITalretecSelectEditable editable = widget as ITalretecSelectEditable;

            editable.SelectedIndex = this.OnGetSelectedIndex(editable.Id);
        }

        /// <summary>
        /// 초기화 작업을 수행합니다.
        /// </summary>
        /// <param name="widget">초기화에 사용할 widget</param>
        protected virtual void OnInit(Widget widget)
        {
        }

        /// <summary>
        /// 하위 클래스에서 Update를 위한 SelectIndex를 반환하도록 구현합니다.
        /// </summary>
        /// <param name="id">업데이트를 수행할 컨트롤의 Id</param>
        /// <returns>SelectIndex 정보</returns>
        protected abstract int OnGetSelectedIndex(string id);
        #endregion
    }
}
