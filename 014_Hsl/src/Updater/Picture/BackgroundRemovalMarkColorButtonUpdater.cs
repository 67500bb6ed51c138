/*
 * Updates the two background-removal mark colour buttons from the frame's HslUIHelper. The widget
 * Id chooses the foreground or background mark type, and the helper returns a pair of a flag and a
 * packed colour. The flag enables or disables the button, and the colour, made opaque, becomes its
 * ColorInfo.
 */
using System;
using System.Collections.Generic;

using Talretec.Foundation.Interface;
using Talretec.Foundation;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Controls;
using Talretec.Util;

using TalretecOfficeModule;
using HslAppModule;
using System.Windows.Media;

namespace Hsl.Updater.Picture
{
    class BackgroundRemovalMarkColorButtonUpdater : HslUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (null == widget)
                return;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return;

            HslUIHelper uiHelper = frame.GetUIHelper() as HslUIHelper;
            if (uiHelper == null)
                return;

            ColorButton colorButton = null;

            if (widget is ColorButton)
            {
                colorButton = widget as ColorButton;
            }

            if (null == colorButton)
                return;

            KeyValuePair<bool, uint> colorButtonContext;
            // Ids other than the two matched here return early, so any other ColorButton handed to
            // this updater is left unchanged.
            if (widget.Id.Equals("IDC_BackgroundRemovalMarkForegroundColor"))
            {
                colorButtonContext = uiHelper.GetBackgroundRemovalMarkColor(
                    BackgroundRemovalMarkType.MarkTypeForeground);
            }
            else if (widget.Id.Equals("IDC_BackgroundRemovalMarkBackgroundColor"))
            {
                colorButtonContext = uiHelper.GetBackgroundRemovalMarkColor(
                    BackgroundRemovalMarkType.MarkTypeBackground);
            }
            else
            {
                return;
            }

            bool isMarked = colorButtonContext.Key;
            UInt32 color = colorButtonContext.Value;

            // When the pair's Key is false the button is disabled, but it still receives the
            // colour below.
            colorButton.IsEnabled = isMarked;

            Color wpfColor = ColorUtil.ConvertFromUInt32ToColor(color);
            // Forcing alpha to 0xFF shows the colour fully opaque, whatever alpha the converted
            // value carried.
            wpfColor.A = 0xFF;
            ColorInfo colorInfo = new ColorInfo(wpfColor);

            colorButton.ColorInfo = colorInfo;
        }
    }
}
