/*
 * Selects the zoom combo entry that matches the engine's current display state, checked in
 * priority order. Page-width mode picks index 1 and page mode index 2. Reading mode with all-page
 * fit active picks index 0. Otherwise the zoom rate picks index 3 to 8 for a preset percentage, or
 * writes a custom percentage into the combo text.
 */
using Talretec.Controls.Widgets;

namespace Hword.Updater.View
{
    class ZoomListUpdater : HwordUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            Combo comboBox = widget as Combo;
            if (comboBox == null)
                return;

            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return;

            int nDisplayMode = 0;
            HwordApp.Instance.EngineSiteProxy.GetProperty((uint)HwordDocumentPropID.DISPLAY_MODE, ref nDisplayMode);
            // Each matched mode returns at once, so the zoom rate is only read when none of the
            // mode tests apply.
            if (nDisplayMode == (int)HwordDispMode.eDM_PageWidth)
            {
                comboBox.SelectedIndex = 1;
                return;
            }

            if (nDisplayMode == (int)HwordDispMode.eDM_Page)
            {
                comboBox.SelectedIndex = 2;
                return;
            }

            //010000_넓은 용지가 회색 바탕으로 표시됨.
            //모든 페이지가 보임.
            int nAllPageFitActive = 0;
            HwordApp.Instance.EngineSiteProxy.GetProperty((uint)HwordDocumentPropID.ALLPAGE_FIT_ACTIVE, ref nAllPageFitActive);

            // Reading mode without all-page fit falls through to the zoom-rate check.
            if(nDisplayMode == (int)HwordDispMode.eDM_ReadingMode && nAllPageFitActive == 1)
            {
                comboBox.SelectedIndex = 0;
                return;
            }

            int nZoomRate = 0;
            HwordApp.Instance.EngineSiteProxy.GetProperty((uint)HwordDocumentPropID.ZOOMRATE, ref nZoomRate);
            int mathFloor = (int)System.Math.Round((float)nZoomRate);
            switch (mathFloor)
            {
                case 100:
                    comboBox.SelectedIndex = 3;
                    break;
                case 125:
                    comboBox.SelectedIndex = 4;
                    break;
                case 150:
                    comboBox.SelectedIndex = 5;
                    break;
                case 200:
                    comboBox.SelectedIndex = 6;
                    break;
                case 300:
                    comboBox.SelectedIndex = 7;
                    break;
                case 500:
                    comboBox.SelectedIndex = 8;
                    break;
                default:
                    // Any other rate, such as 175, shows as "175%" in the combo text without any
                    // change to SelectedIndex.
                    comboBox.Text = string.Format("{0}%", mathFloor);
                    break;
            }
        }
    }
}
