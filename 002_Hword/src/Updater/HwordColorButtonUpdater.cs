using System.Windows;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Util;
using TalretecParameterSetModule;
using HwordAppModule;
using HwordDefine;


namespace Hword.Updater
{
    internal abstract class HwordColorButtonUpdater : HwordUpdater
    {
        HwordDefine.Default.FrameProperty property;

        public HwordColorButtonUpdater(HwordDefine.Default.FrameProperty property)
        {
            this.property = property;
        }

        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            HwordUIHelper uiHelper = HwordFrame.GetUIHelper();
            if (uiHelper == null)
                return;

            // Disabled-state aside, a widget that is not a ColorButton is left untouched.
            ColorButton colorButton = widget as ColorButton;
            if (colorButton == null)
                return;

            object propertyValue = HwordApp.Instance.AppProperty.GetProperty(this.property);
            TalretecParameterSet colorParameterSet = propertyValue as TalretecParameterSet;

            ColorInfo colorInfo = OnGetColorInfo(colorParameterSet);

            TalretecParameterSet colorSchemeParameterSet = uiHelper.GetParameterSet(ParameterType.ColorScheme);
            if (colorSchemeParameterSet != null)
            {
                ColorScheme scheme = ParameterSetUtil.ToColorScheme(colorSchemeParameterSet);

                // A null ColorInfo clears the button only when a scheme exists; with no scheme,
                // null is assigned below anyway.
                if (colorInfo == null)
                {
                    colorButton.ColorInfo = null;
                    return;
                }
                else
                {
                    // The scheme is attached so theme-based colours resolve against the document's
                    // current scheme.
                    colorInfo.ColorSchemeRef = scheme;
                }
            }
            colorButton.ColorInfo = colorInfo;
        }

        protected virtual ColorInfo OnGetColorInfo(TalretecParameterSet set)
        {
            return ParameterSetUtil.ToColorInfo(set);
        }
    }
}
