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
        /// Selects which gradient source is read; a type outside the six cases handled below leaves
        /// the style at -1.
        /// </summary>
        protected ParameterType type
        {
            get;
            set;
        }

        /// <summary>
        /// IsPen chooses between the outline style and the fill style within each source.
        /// Subclasses are expected to set it together with type.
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

            int style = -1;
            // GRADIENTFILL and GRADIENTLINE both query the shape brush; the pen flag alone tells
            // them apart.
            switch (type)
            {
                case ParameterType.HSL_PARAMETER_TYPE_GRADIENTFILL:
                case ParameterType.HSL_PARAMETER_TYPE_GRADIENTLINE:
                    {
                        style = uiHelper.GetGradientStyle(IsPen);
                    }
                    break;
                case ParameterType.HSL_PARAMETER_TYPEL_NATIVE_TEXTFILL:
                case ParameterType.HSL_PARAMETER_TYPEL_NATIVE_TEXTLINE:
                    {
                        style = uiHelper.GetTextGradientStyle(IsPen);
                    }
                    break;
                case ParameterType.HSL_PARAMETER_TYPEL_NATIVE_CHARTMARKERELINE:
                case ParameterType.HSL_PARAMETER_TYPEL_NATIVE_CHARTMARKERFILL:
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
