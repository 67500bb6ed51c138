/*
 * Fill color picker that takes its color from the ColorButton two parent levels above the picker.
 * OnSetColorButton finds and caches that button, and OnGetColorInfo returns its ColorInfo, or null
 * while nothing is cached.
 */
using HslAppModule;

using Talretec.Controls.Widgets;
using Talretec.Controls;
namespace Hsl.Updater.Shape
{
    class GradationStopColorPickerUpdater : HslColorPickerUpdater
    {
        #region private members
        /// <summary>
        /// Once set, this is kept: later OnSetColorButton calls return early, even when they pass a
        /// different picker.
        /// </summary>
        private ColorButton m_ColorButton = null;
        #endregion
        public GradationStopColorPickerUpdater()
            : base(ParameterType.HSL_PARAMETER_TYPE_FILL)
        {
        }

        #region HslColorPickerUpdater virtual methods
        protected override void OnSetColorButton(ColorPicker colorPicker)
        {
            if (m_ColorButton != null)
            {
                return;
            }
            if (colorPicker.Parent == null)
            {
                return;
            }
            if (colorPicker.Parent.Parent == null)
            {
                return;
            }

            // If the grandparent is not a ColorButton, this stays null and the next call searches
            // again.
            m_ColorButton = colorPicker.Parent.Parent as ColorButton;
        }

        protected override ColorInfo OnGetColorInfo()
        {
            if (m_ColorButton == null)
            {
                return null;
            }

            return m_ColorButton.ColorInfo;
        }
        #endregion
    }
}
