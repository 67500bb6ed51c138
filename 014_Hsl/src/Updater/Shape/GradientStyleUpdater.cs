/*
 * Base for gradient style updaters. GetStyle asks the current frame's UI helper for the gradient
 * style of the brush or pen selected by type and IsPen, and returns -1 when it cannot.
 */
using Hsl.Define;

using HslAppModule;

namespace Hsl.Updater.Shape
{
    /// <summary>
    /// 渐变样式
    /// </summary>
    class GradientStyleUpdater : HslUpdater
    {
        #region protected
        /// <summary>
        /// Decides which helper method GetStyle calls; nothing in this class assigns it.
        /// </summary>
        protected ParameterType type
        {
            get;
            set;
        }

        /// <summary>
        /// Passed straight to the helper, so one type pair can query either the pen or the brush.
        /// </summary>
        protected bool IsPen = false;

        protected virtual int GetStyle()
        {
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

            // -1 also results for any type outside the six handled cases, because the switch has
            // no default branch.
            int style = -1;
            // SHAPE_FILL_GRADIENT and SHAPE_LINE_GRADIENT both query the shape brush; the pen flag
            // alone tells them apart.
            switch (type)
            {
                case ParameterType.SHAPE_FILL_GRADIENT:
                case ParameterType.SHAPE_LINE_GRADIENT:
                    {
                        style = uiHelper.GetGradientStyle(IsPen);
                    }
                    break;
                // Like the shape pair above, the text fill and text line types share one helper
                // call and differ only by IsPen.
                case ParameterType.TEXT_FILL_GRADIENT:
                case ParameterType.TEXT_LINE_GRADIENT:
                    {
                        style = uiHelper.GetTextGradientStyle(IsPen);
                    }
                    break;
                case ParameterType.MARKER_LINE_GRADIENT:
                case ParameterType.MARKER_FILL_GRADIENT:
                    {
                        style = uiHelper.GetChartMarkerGradientStyle(IsPen);
                    }
                    break;
            }

            return style;
        }

        #endregion
    }
}
