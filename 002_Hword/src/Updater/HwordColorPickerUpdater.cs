using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Util;
using TalretecParameterSetModule;
using HwordAppModule;
using HwordDefine;

namespace Hword.Updater
{
    /// <summary>
    /// 색상 피커 업데이터
    /// </summary>
    internal abstract class HwordColorPickerUpdater : HwordUpdater
    {
        private ParameterType parameterType;
        public HwordColorPickerUpdater(ParameterType parameterType)
        {
            this.parameterType = parameterType;
        }

        protected virtual ParameterType GetParameterType()
        {
            return parameterType;
        }

        protected virtual void UpdateRecentColor(ColorPicker colorPicker)
        {
            // The recent-colour key is the widget id, or the command name when the id is empty.
            // With both empty, the recent colours are left unchanged.
            string keyName = colorPicker.Id;
            if (keyName.Length == 0)
                keyName = colorPicker.CommandRef.Name;

            if (keyName.Length != 0)
                colorPicker.RecentColors = HwordApp.RecentManager.GetColors(HwordApp.PathManager.AppName, keyName);
        }

        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            HwordUIHelper uiHelper = HwordFrame.GetUIHelper();
            if (uiHelper == null)
                return;

            ColorPicker colorPicker = widget as ColorPicker;
            if (colorPicker == null)
                return;

            // ColorScheme이 다르면
            if (HwordFrame.GetMarker().IsChangedColorScheme(colorPicker.ColorScheme.ToColorSchemeParameterSet()))
            {
                TalretecParameterSet colorScheme = uiHelper.GetParameterSet(ParameterType.ColorScheme);
                if (colorScheme != null)
                {
                    //ColorScheme 교체
                    ColorScheme scheme = ParameterSetUtil.ToColorScheme(colorScheme);
                    colorPicker.ColorScheme = scheme;

                    // colorpicker 팔래트 색상 교체
                    ColorInfo[] themes = new ColorInfo[10] {
                        // FirstAccentColor,
                        new ColorInfo(ColorSchemeStyle.Accent1),

                        // FirstBackgroundColor,
                        new ColorInfo(ColorSchemeStyle.Light1),

                        //FirstTextColor,
                        new ColorInfo(ColorSchemeStyle.Dark1),

                        // SecondBackgroundColor,
                        new ColorInfo(ColorSchemeStyle.Light2),

                        // SecondTextColor,
                        new ColorInfo(ColorSchemeStyle.Dark2),

                        // Accent1 LightGray  (표와 차트, 스타일시트 등에서 적용하는 순서와 다름)
                        new ColorInfo(ColorSchemeStyle.Accent2),
                        // Accent1 Light      
                        new ColorInfo(ColorSchemeStyle.Accent3),
                        // Accent1 MoreLight      
                        new ColorInfo(ColorSchemeStyle.Accent4),
                        // Accent1 MidDark      
                        new ColorInfo(ColorSchemeStyle.Accent5),
                        // Accent1 Dark                   
                        new ColorInfo(ColorSchemeStyle.Accent6)
                    };
                    colorPicker.SetDefaultPaletteColors(themes, null);
                }
            }
            // The current colour and recent colours refresh on every update, even when the scheme
            // did not change.
            colorPicker.CurrentColor = ParameterSetUtil.ToColorInfo(uiHelper.GetParameterSet(GetParameterType()));
            UpdateRecentColor(colorPicker);
        }
    }
}
