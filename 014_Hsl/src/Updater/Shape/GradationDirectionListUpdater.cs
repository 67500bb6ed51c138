/*
 * Gradient direction list that reuses FillGradationListUpdater's 42×42 image size, list
 * initialisation and id-to-group mapping. It takes its item count from the UI helper and shows the
 * helper's gradient index without the base class's per-group filtering.
 */
using System.Collections.Generic;
using Hsl.Define;

using HslAppModule;
using Talretec.Controls.Widgets;

namespace Hsl.Updater.Shape
{
    class GradationDirectionListUpdater : FillGradationListUpdater
    {
        #region HslListOwnerDrawUpdater
        /// <summary>
        /// 方向
        /// </summary>
        protected override int OnGetSelectedIndex(string id)
        {
            if (id == null)
            {
                return -1;
            }

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return -1;
            }
            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
            {
                return -1;
            }

            // The bool half of the result is ignored, so every list id gets the same index; the
            // base version instead returns -1 to the list outside the flagged group.
            KeyValuePair<int, bool> data = uiHelper.GetGradientBrushIndex(ParameterType.HSL_PARAMETER_TYPE_GRADIENTFILL);
            return data.Key;

        }

        /// <summary>
        /// The count comes from the helper; with no frame or helper the list has 0 items.
        /// </summary>
        protected override int OnGetItemCount(string id)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return 0;
            }
            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
            {
                return 0;
            }

            return uiHelper.GetGradientBrushCount();
        }
        #endregion
    }
}
