/*
 * Feeds the six SmartArt color gallery lists. Each list id maps to a group index from 0 to 5, and
 * that index is used to ask the current frame's UI helper for the item count and the selected
 * item. Captions for the owner-drawn items are built as string resource keys from the group and
 * item index. With no frame, no helper or an unknown id, the gallery reports 0 items and no
 * selection (-1), so it shows nothing until a document frame exists.
 */
using System.Text;
using System.Windows.Threading;
using HslAppModule;
using Talretec.Controls.Widgets;

namespace Hsl.Updater.Diagram
{
    //====================================================================
    // IDC_DiagramColorsList0
    // 도형의 채우기를 SmartArt의 색으로 설정
    // IDC_DiagramColorsList1
    // 도형의 색의 특정 변화 특징을 색의 강조 색으로 설정
    // IDC_DiagramColorsList2
    // 도형의 채우기를 SmartArt의 배경색으로 처리. 텍스트 상자는 텍스트 러시와 동일
    // IDC_DiagramColorsList3
    // 도형의 채우기를 SmartArt의 1강조색으로 설정
    // IDC_DiagramColorsList4
    // 도형의 색의 특정 변화를 SmartArt의 2강조색으로 설정
    // IDC_DiagramColorsList5
    // 도형의 채우기를 SmartArt의 테두리, 색상 처리
    internal class DiagramColorsListUpdater : HslListOwnerDrawUpdater
    {
        public DiagramColorsListUpdater()
        {
            // Item images are 64 by 48, with ApplyDPI turned on for them.
            this.ImageWidth = 64;
            this.ImageHeight = 48;
            this.ApplyDPI = true;
        }

        /// <summary>
        /// Gallery updates are queued at ContextIdle, which WPF processes only after
        /// background-priority work has finished.
        /// </summary>
        protected override DispatcherPriority GetDispatcherPriority()
        {
            return DispatcherPriority.ContextIdle;
        }

        /// <summary>
        /// Any id outside the six known lists returns -1. The count and selection methods turn that
        /// into 0 items and no selection.
        /// </summary>
        protected override int OnGetGroupIndex(string id)
        {
            switch (id)
            {
                case "IDC_DiagramColorsList0":
                    return 0;

                case "IDC_DiagramColorsList1":
                    return 1;

                case "IDC_DiagramColorsList2":
                    return 2;

                case "IDC_DiagramColorsList3":
                    return 3;

                case "IDC_DiagramColorsList4":
                    return 4;

                case "IDC_DiagramColorsList5":
                    return 5;

                default:
                    return -1;
            }
        }

        protected override int OnGetItemCount(string id)
        {
            var hslFrame = HslApp.Instance.Current;
            if (hslFrame == null)
            {
                return 0;
            }

            HslUIHelper helper = hslFrame.GetUIHelper();
            if (helper == null)
            {
                return 0;
            }

            // The group index chooses which of the helper's color sets is counted.
            int groupIndex = OnGetGroupIndex(id);
            if (groupIndex == -1)
            {
                return 0;
            }

            return helper.GetDiagramColorsCount(groupIndex);
        }

        protected override int OnGetSelectedIndex(string id)
        {
            var hslFrame = HslApp.Instance.Current;
            if (hslFrame == null)
            {
                return -1;
            }

            HslUIHelper helper = hslFrame.GetUIHelper();
            if (helper == null)
            {
                return -1;
            }

            int groupIndex = OnGetGroupIndex(id);
            if (groupIndex == -1)
            {
                return -1;
            }

            return helper.GetDiagramColorsIndex(groupIndex);
        }

        /// <summary>
        /// Group 5 uses its own key family. For example, (5,0) gives IDS_DiagramColorsAllAccents
        /// and (5,2) gives IDS_DiagramColors2Accents2. Any other group gives IDS_DiagramColorsDark
        /// for (1,0) and IDS_DiagramColorsAccent3 for (1,3).
        /// </summary>
        protected override string OnGetDrawItemCaption(int groupIndex, int itemIndex)
        {
            if (groupIndex == 5)
            {
                if (itemIndex == 0)
                {
                    return HslApp.StringManager.GetString("IDS_DiagramColorsAllAccents", false);
                }
                else
                {
                    return HslApp.StringManager.GetString(string.Format("IDS_DiagramColors2Accents{0}", itemIndex), false);
                }
            }
            else
            {
                if (itemIndex == 0)
                {
                    return HslApp.StringManager.GetString("IDS_DiagramColorsDark", false);
                }
                else
                {
                    return HslApp.StringManager.GetString(string.Format("IDS_DiagramColorsAccent{0}", itemIndex), false);
                }
            }
        }
    }//class
}
