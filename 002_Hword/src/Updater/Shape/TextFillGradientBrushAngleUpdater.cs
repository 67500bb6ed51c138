/*
 * Shows the linear gradient start angle of the text fill from the word task-pane parameters in a
 * spin box, and does nothing for chart selections. The text path walks from the task-pane set to
 * its gradient fill. A shade type of 0 enables the spin and shows the angle; any other shade type
 * disables it. The spin is marked don't-care first, so a missing item leaves it blank.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
  
using HwordAppModule;

using Hword.Util;

using HwordDefine;


namespace Hword.Updater.Shape
{
    class TextFillGradientBrushAngleUpdater: HwordUpdater
    {
        private void OnChartGradientAngleUpdate(Widget widget, int flag)
        {
        }

        private void OnTextGradientAngleUpdate(Widget widget, int flag)
        {
            Spin spin = widget as Spin;

            if (spin == null)

                return;

            // Set before any lookup, so each early return below leaves the spin in the don't-care
            // state.
            spin.IsDontCare = true;

            HwordUIHelper helper = HwordFrame.GetUIHelper();

            if (helper == null)

                return;

            TalretecParameterSetModule.TalretecParameterSet set = helper.GetParameterSet(ParameterType.PARAMETER_MODE_WORD_TASKPANE, -1, -1);

            if (set == null)

                return;

            if (!set.ItemExist((int)TaskPaneFill.TASKPANE_FILL_GRADIENT))

                return;

            TalretecParameterSetModule.TalretecParameterSet gradientFill = set.GetItemSet((int)TaskPaneFill.TASKPANE_FILL_GRADIENT);

            if (gradientFill == null)

                return;

            if (!gradientFill.ItemExist((int)GradientFillItem.GRADIENT_FILL_SHADE_TYPE))

                return;

            int shadeType = gradientFill.GetInt((int)GradientFillItem.GRADIENT_FILL_SHADE_TYPE);

            // Only shade type 0 carries a start angle here; any other type greys the spin out.
            if (shadeType == 0)
            {
                if (!gradientFill.ItemExist((int)GradientFillItem.GRADIENT_FILL_START_ANGLE))
                    return;

                float angle = gradientFill.GetFloat((int)GradientFillItem.GRADIENT_FILL_START_ANGLE);

                spin.IsEnabled = true;

                spin.Value = angle;
            }
            else
            {
                spin.IsEnabled = false;
            }
             
            gradientFill.Dispose();
            gradientFill = null;

            set.Dispose();
            set = null;
        }
        /// <summary>
        /// For a chart selection the spin is left exactly as it was; every other selection reads
        /// the text fill angle.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            HwordMarkerProxy markerProxy = frame.Marker;
            SelectionType type = markerProxy.GetSelectionType();
            if (type == SelectionType.SELECTION_CHART)
            {
                return;
            }
            else
            {
                OnTextGradientAngleUpdate(widget, flag);
            }
              
        }
    }
}
