/*
 * Refreshes a ColorPicker widget from the current frame when the base Update reaches OnUpdate. It
 * first lets a subclass adjust the picker through OnSetColorButton, then loads the recent colours.
 * It rebuilds the colour scheme and the default theme palette only when the frame reports that the
 * scheme has changed. Last, it sets the current colour from OnGetColorInfo, which by default reads
 * the parameter set of the kind given to the constructor. A scheme-based colour is remapped by the
 * UI helper and bound to the picker's scheme before it is assigned.
 */
using Talretec.Controls.Widgets;
using Talretec.Office.Util;
using Hsl;
using Hsl.Define;
using HslAppModule;
using System;

namespace Hsl.Updater
{
    /// <summary>
    /// HslColorPickerUpdater
    /// </summary>
    /// <remarks>
    /// HslColorPicker 대한 Updater
    /// </remarks>
    abstract class HslColorPickerUpdater : HslUpdater
    {
        /// <summary>
        /// 파라미터 종류
        /// </summary>
        protected HslAppModule.ParameterType parameterType;

        /// <summary>
        /// The parameter kind of pickers that offer every colour.
        /// </summary>
        protected const HslAppModule.ParameterType AllColor = HslAppModule.ParameterType.AllColor;

        #region 생성자

        /// <summary>
        /// HslColorPickerUpdater 를 초기화합니다.
        /// </summary>
        /// <param name="parameterType">파라미터 종류</param>
        public HslColorPickerUpdater(HslAppModule.ParameterType parameterType)
        {
            // The default OnGetColorInfo reads this kind; subclasses can read it too, since it is
            // protected.
            this.parameterType = parameterType;
        }
        #endregion

        #region 함수

        /// <summary>
        /// OnUpdate() 함수를 재정의하여 추가 업데이트를 수행합니다.
        /// </summary>
        /// <param name="widget">업데이트를 수행할 컨트롤</param>
        /// <param name="flag">업데이트 플래그</param>
        protected override void OnUpdate(Widget widget, int flag)
        {
            // Each guard returns before the picker is touched, so a missing frame or helper, or a
            // widget that is not a ColorPicker, keeps whatever state the picker already had.
            if (widget == null)
            {
                return;
            }

            HslFrame moFrame = HslApp.Instance.Current;
            if (moFrame == null)
            {
                return;
            }

            HslUIHelper moHelper = moFrame.GetUIHelper();
            if (moHelper == null)
            {
                return;
            }

            ColorPicker colorPicker = widget as ColorPicker;
            if (colorPicker == null)
            {
                return;
            }

            // This hook runs before the recent colours, the scheme and the current colour are
            // assigned, so those later assignments take precedence over anything it sets on the
            // same properties.
            this.OnSetColorButton(colorPicker);

            // 최근색 정보 설정
            colorPicker.RecentColors = HslApp.RecentManager.GetColors(HslApp.PathManager.AppName);


            // The picker's present scheme is converted back to a parameter set for comparison, so
            // updates with an unchanged scheme skip the rebuild and palette reset below.
            if (moFrame.IsChangedColorScheme(ParameterSetUtil.ToColorSchemeParameterSet(colorPicker.ColorScheme)))
            {
                TalretecParameterSetModule.TalretecParameterSet toParameterSet = moHelper.GetParameterSet(HslAppModule.ParameterType.ColorScheme);
                if (toParameterSet != null)
                {
                    Talretec.Controls.Widgets.ColorScheme Scheme = ParameterSetUtil.ToColorScheme(toParameterSet);
                    colorPicker.ColorScheme = Scheme;

                    // Ten theme slots in a fixed order: the Dark1/Light1 and Dark2/Light2 pairs,
                    // then Accent1 to Accent6.
                    ColorInfo[] DefaultThemePalletColor = { 
                        new ColorInfo(ColorSchemeStyle.Dark1),
                        new ColorInfo(ColorSchemeStyle.Light1),
                        new ColorInfo(ColorSchemeStyle.Dark2),
                        new ColorInfo(ColorSchemeStyle.Light2),
                        new ColorInfo(ColorSchemeStyle.Accent1),
                        new ColorInfo(ColorSchemeStyle.Accent2),
                        new ColorInfo(ColorSchemeStyle.Accent3),
                        new ColorInfo(ColorSchemeStyle.Accent4),
                        new ColorInfo(ColorSchemeStyle.Accent5),
                        new ColorInfo(ColorSchemeStyle.Accent6)
                    };
                    colorPicker.SetDefaultPaletteColors(DefaultThemePalletColor, null);

                    // The scheme object has already been built from the parameter set, so
                    // disposing it here does not affect the picker.
                    toParameterSet.Dispose();
                }
            }

            // This runs after the scheme block, so when the scheme was just rebuilt,
            // ColorSchemeRef below points at the new scheme.
            ColorInfo colorInfo = this.OnGetColorInfo();
            if (colorInfo != null)
            {
                if (colorInfo.Type == ColorInfoType.ColorScheme)
                {
                    // Only scheme-based colours go through the helper's mapping, passed as an int
                    // and cast back; direct colours keep their value.
                    colorInfo.ColorSchemeStyle = (ColorSchemeStyle)moHelper.ColorMapping((int)colorInfo.ColorSchemeStyle);
                }

                colorInfo.ColorSchemeRef = colorPicker.ColorScheme;
            }

            // A null result is still assigned, which leaves the picker without a current colour.
            colorPicker.CurrentColor = colorInfo;
        }

        /// <summary>
        /// 하위 클래스에서 ColorInfo를 반환하도록 구현합니다.
        /// </summary>
        /// <returns>ColorInfo</returns>
        /// <remarks>HslUIHelper.GetParameterSet()를 사용하여 ColorInfo 재생성합니다.</remarks>
        protected virtual ColorInfo OnGetColorInfo()
        {
            HslFrame pkFrame = HslApp.Instance.Current;
            if (pkFrame == null)
            {
                return null;
            }

            HslUIHelper pkUIHelper = pkFrame.GetUIHelper();
            if (pkUIHelper == null)
            {
                return null;
            }

            ColorInfo pkColorInfo = null;

            // ColorInfo 설정
            TalretecParameterSetModule.TalretecParameterSet toParameterSet = pkUIHelper.GetParameterSet(this.parameterType);
            // When the helper has no parameter set of this kind, null is returned and OnUpdate
            // clears the current colour.
            if (toParameterSet != null)
            {
                pkColorInfo = ParameterSetUtil.ToColorInfo(toParameterSet);
                toParameterSet.Dispose();
            }

            return pkColorInfo;
        }

        protected virtual void OnSetColorButton(ColorPicker colorPicker)
        {
        }
        #endregion
    }
}
