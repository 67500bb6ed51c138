/*
 * Keeps layout picker lists in step with the slide being edited by reporting which list entry
 * matches its layout. ChangeLayoutBaseUpdater stores the List widget given to OnInit.
 * OnGetSelectedIndex later scans that list for a caption equal to the frame's working-page layout
 * name. The four layout category updaters reuse this logic unchanged.
 */
using System;
using Hsl.Layout;
using Talretec.Controls.Widgets;
using Talretec.Controls;

namespace Hsl.Updater.Workspace
{
    class ChangeLayoutBaseUpdater: HslSelectEditableUpdater
    {
        /// <summary>
        /// Set in OnInit. It stays null when the widget is null or is not a List, and then every
        /// selection query returns -1.
        /// </summary>
        private List m_List = null;

        protected override void OnInit(Widget widget)
        {
            if (widget == null)
            {
                return;
            }

            List list = widget as List;
            m_List = list;
        }

        /// <summary>
        /// Returns the zero-based position of the first item whose Caption equals the working-page
        /// layout name. It returns -1 when the list, frame, UI helper or name is missing, or when
        /// no item matches.
        /// </summary>
        protected override int OnGetSelectedIndex(String id)
        {
            if (m_List == null)
            {
                return -1;
            }

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return -1;
            }

            if (frame.GetUIHelper() == null)
            {
                return -1;
            }

            string strLayoutName = frame.GetLayoutNameAtWorkingPage();
            if (String.IsNullOrEmpty(strLayoutName))
            {
                return -1;
            }

            // ITEM을 찾았는지 확인
            bool bSucceeded = false;

            int nIndex = -1;

            foreach (Data data in m_List.ItemsSource)
            {
                // The index is advanced before the null check, so null entries still count as
                // positions. Example: items [null, "Title", "Blank"] with the name "Blank" return
                // 2.
                ++nIndex;

                if (data == null)
                {
                    continue;
                }

                if (data.Caption == strLayoutName)
                {
                    bSucceeded = true;
                    break;
                }
            }

            // Without this reset, a scan that found nothing would return the last position instead
            // of -1.
            if (!bSucceeded)
            {
                nIndex = -1;
            }

            return nIndex;
        }
    }

    // 레이아웃 - 본문 슬라이드 레이아웃 업데이터
    class LayoutBodyUpdater : ChangeLayoutBaseUpdater
    {
    }

    // 레이아웃 - 컨텐츠 슬라이드 레이아웃 업데이터
    class LayoutContentsUpdater : ChangeLayoutBaseUpdater
    {
    }

    // 레이아웃 - 본문+컨텐츠 슬라이드 레이아웃 업데이터
    class LayoutBodyContentsUpdater : ChangeLayoutBaseUpdater
    {
    }

    // 레이아웃 - 기타 슬라이드 레이아웃 업데이터
    class LayoutEtcUpdater : ChangeLayoutBaseUpdater
    {
    }

    // Hsl.act 레이아웃 변경 호출
    class ChangeSlideLayoutUpdater : HslUpdater
    {
    }

    // Hsl.act 레이아웃 삽입 호출 
    class InsertSlideLayoutUpdater : HslUpdater
    {
    }
}
