using Talretec.Controls.Widgets;
using Talretec.Office.Util;
using Hsl;
using Hsl.Define;
using HslAppModule;

namespace Hsl.Updater
{
    /// <summary>
    /// HslColorButtonUpdater
    /// </summary>
    /// <remarks>
    /// HslColorButton 에 대한 Updater
    /// </remarks>
    abstract class HslColorButtonUpdater : HslUpdater
    {
        // 시스템 옵션에 의한 초기 색상 Key
        HslDef.HslFrameProperty globalColorKey;

        #region 생성자

        /// <summary>
        /// HslColorButtonUpdater를 초기화합니다.
        /// </summary>
        /// <param name="globalColorKey">적용할 글로벌 색상 키</param>
        public HslColorButtonUpdater(HslDef.HslFrameProperty globalColorKey)
        {
            // The key names an application property that holds the starting colour shown on the
            // button.
            this.globalColorKey = globalColorKey;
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

            ColorButton colorButton = null;
            if (widget is ColorButton)
            {
                colorButton = widget as ColorButton;
            }

            if (colorButton == null)
            {
                return;
            }

            // 색상 정보를 가져와서 색상 테마를 설정합니다.
            ColorInfo colorInfo = ParameterSetUtil.ToColorInfo(HslApp.Instance.AppProperty.GetProperty(this.globalColorKey) as TalretecParameterSetModule.TalretecParameterSet);
            TalretecParameterSetModule.TalretecParameterSet toParameterSet = moHelper.GetParameterSet(HslAppModule.ParameterType.ColorScheme);
            if (toParameterSet != null)
            {
                Talretec.Controls.Widgets.ColorScheme Scheme = ParameterSetUtil.ToColorScheme(toParameterSet);
                // A null colour is still assigned below, which clears the button's colour.
                if (colorInfo != null)
                {
                    colorInfo.ColorSchemeRef = Scheme;
                }

                // The parameter set is disposed once its scheme has been copied out.
                toParameterSet.Dispose();
            }

            colorButton.ColorInfo = colorInfo;
        }
        #endregion
    }
}
