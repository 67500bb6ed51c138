/*
 * Keeps a button showing the picture of the chosen start-side arrow size, with images from the
 * IDC_LineBeginSizeList list under the button. ForcedUpdate shows the first list item's image.
 * OnUpdate sets the enable state from OnIsEnabled and the list index from OnGetSelectedIndex, then
 * shows the selected item's image, or the first item's image when the button ends up disabled.
 */
namespace Hword.Updater.Shape
{
    using Talretec.Controls.Widgets;
    using Talretec.Controls.Views;
    using Talretec.Controls;
    using TalretecParameterSetModule;
    using System.Collections.Generic;
    using TalretecOfficeModule;
    using HwordAppModule;

    /// <summary>
    /// 앞부분 화살표 버튼 Updater 입니다.
    /// </summary>
    class ArrowSizeStartButtonUpdater : ArrowSizeStartUpdater
    {
        /// <summary>
        /// 강제로 UI를 갱신할 때 불리는 함수입니다.
        /// </summary>
        /// <param name="widget">UI 컨트롤</param>
        protected override void ForcedUpdate(Widget widget)
        {
            Button button = widget as Button;
            if (button == null)
            {
                return;
            }

            List list = button.Find("IDC_LineBeginSizeList", true) as List;
            if (list == null)
            {
                return;
            }

            button.Image = list.GetItemAt(0).GetImage() as Talretec.Controls.Image;
        }

        /// <summary>
        /// IDC_LineBeginSizeList에 선택된 아이템의 이미지를 표시합니다.
        /// </summary>
        protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
        {
            if (widget == null)
            {
                return;
            }

            Button button = widget as Button;
            if (button == null)
            {
                return;
            }

            List listPopup = button.Find("IDC_LineBeginSizeList", true) as List;
            if (listPopup == null)
            {
                return;
            }

            // The enable state comes first so that a -1 index found next can still override it to
            // false.
            button.IsEnabled = OnIsEnabled();

            listPopup.SelectedIndex = OnGetSelectedIndex(string.Empty);
            if (listPopup.SelectedIndex == -1)
            {
                button.IsEnabled = false;
            }

            // Example: OnIsEnabled returns true but the index is -1, so the button is disabled
            // above and shows item 0's image instead of indexing the list with -1.
            if (!button.IsEnabled)
            {
                button.Image = listPopup.GetItemAt(0).GetImage() as Talretec.Controls.Image;
                return;
            }

            button.Image = listPopup.GetItemAt(listPopup.SelectedIndex).GetImage() as Talretec.Controls.Image;
        }
    }
}
