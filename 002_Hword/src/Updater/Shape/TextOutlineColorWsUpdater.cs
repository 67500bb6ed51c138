/*
 * Fills a colour button with the text outline colour and attaches the document colour scheme when
 * one is available.
 */
using TalretecParameterSetModule;
using AppModule = HwordAppModule;

namespace Hword.Updater.Shape
{
    class TextOutlineColorWsUpdater : HwordColorButtonUpdater
    {
        public TextOutlineColorWsUpdater()
            : base(HwordDefine.Default.FrameProperty.PROPERTY_TEXT_OUTLINE_COLOR)
        {

        }

        /// <summary>
        /// Returns early, leaving the button as it was, when the widget is null, is not a
        /// ColorButton, or there is no UI helper.
        /// </summary>
        protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
        {
            if (widget == null)
            {
                return;
            }

            AppModule.HwordUIHelper uiHelper = HwordFrame.GetUIHelper();
            if (uiHelper == null)
            {
                return;
            }

            Talretec.Controls.Widgets.ColorButton mButton = widget as Talretec.Controls.Widgets.ColorButton;
            if (mButton == null)
            {
                return;
            }

            TalretecParameterSet set = uiHelper.GetParameterSet(AppModule.ParameterType.TextOutLineColor, -1, -1);
            Talretec.Controls.Widgets.ColorInfo mColorInfo = OnGetColorInfo(set);
            // The scheme is fetched after the colour info so that it can be attached to that info.
            TalretecParameterSet setScheme = uiHelper.GetParameterSet(AppModule.ParameterType.ColorScheme, -1, -1);
            if (setScheme != null)
            {
                Talretec.Controls.Widgets.ColorScheme colorScheme = Talretec.Office.Util.ParameterSetUtil.ToColorScheme(setScheme);
                // With a scheme but no colour info, the button is cleared. Without a scheme, the
                // button is set to whatever colour info was produced, which may be null.
                if (mColorInfo == null)
                {
                    mButton.ColorInfo = null;
                    return;
                }
                mColorInfo.ColorSchemeRef = colorScheme;
            }

            mButton.ColorInfo = mColorInfo;
        }
    }
}
