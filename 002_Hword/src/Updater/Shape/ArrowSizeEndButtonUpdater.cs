/*
 * Keeps a button showing the picture of the chosen end-side arrow size, taking its images from the
 * IDC_LineEndSizeList list found under the button. ForcedUpdate shows the first list item's image
 * and nothing else. OnUpdate asks the inherited OnIsEnabled and OnGetSelectedIndex for the state,
 * writes the index into the list, and shows that item's image. When the button is disabled or no
 * item is selected, it shows the first item's image instead.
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
    /// 뒤 화살표 크기 버튼 Updater 입니다.
    /// </summary>
    class ArrowSizeEndButtonUpdater : ArrowSizeEndUpdater
    {
        /// <summary>
        /// 강제로 UI를 갱신할 때 불리는 함수입니다.
        /// </summary>
        /// <param name="widget">UI 컨트롤입니다.</param>
        protected override void ForcedUpdate(Widget widget)
        {
            Button button = widget as Button;
            if (button == null)
            {
                return;
            }

            List list = button.Find("IDC_LineEndSizeList", true) as List;
            if (list == null)
            {
                return;
            }

            button.Image = list.GetItemAt(0).GetImage() as Talretec.Controls.Image;
        }

        /// <summary>
        /// IDC_LineEndSizeList에 선택된 아이템의 이미지를 표시합니다.
        /// </summary>
        /// <param name="widget"> Button </param>
        /// <param name="flag"> 업데이트 플래그입니다.</param>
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

            List listPopup = button.Find("IDC_LineEndSizeList", true) as List;
            if (listPopup == null)
            {
                return;
            }

            // The enable state is set before the index check so that an index of -1 below can
            // still force the button off.
            button.IsEnabled = OnIsEnabled();

            listPopup.SelectedIndex = OnGetSelectedIndex(string.Empty);
            // The test reads SelectedIndex back from the list, so it sees whatever value the list
            // kept after the assignment.
            if (listPopup.SelectedIndex == -1)
            {
                button.IsEnabled = false;
            }

            if (!button.IsEnabled)
            {
                button.Image = listPopup.GetItemAt(0).GetImage() as Talretec.Controls.Image;
                return;
            }

            button.Image = listPopup.GetItemAt(listPopup.SelectedIndex).GetImage() as Talretec.Controls.Image;
        }
    }
}
