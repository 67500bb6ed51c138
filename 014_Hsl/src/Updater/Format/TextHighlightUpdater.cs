/*
 * Keeps the highlight colour button showing the app-wide highlight colour. The colour lives in the
 * application property store under the text-highlight key; when the store holds no ColorInfo
 * there, yellow (255, 255, 0) is written into it so later updates find a value. The button is
 * updated only when the widget is a ColorButton.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Hsl.Define;
using Hsl.Messenger;

namespace Hsl.Updater.Format
{
    class TextHighlightUpdater : HslColorButtonUpdater
    {
        /// <summary>
        /// Registers the text-highlight frame property with the colour-button base class.
        /// </summary>
        public TextHighlightUpdater()
            : base(HslDef.HslFrameProperty.HSL_PROPERTY_TEXT_HIGHLIGHT)
        {
        }

        /// <summary>
        /// Replaces the base update entirely: base.OnUpdate is never called here.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            // Without a current frame or UI helper the method returns before the property store is
            // read or defaulted.
            var frame = HslApp.Instance.Current;
            if (frame == null)
                return;
            var helper = frame.GetUIHelper();
            if (helper == null)
                return;

            ColorButton button = null;
            ColorInfo info = null;

            // For a widget that is not a ColorButton, button stays null, but the stored colour is
            // still read and defaulted below.
            if (widget is ColorButton)
            {
                button = widget as ColorButton;
                if (button == null)
                    return;
            }

            object highlightProperty = HslApp.Instance.AppProperty.GetProperty(HslDef.HslFrameProperty.HSL_PROPERTY_TEXT_HIGHLIGHT);
            // A null or non-ColorInfo value falls to the else branch and is overwritten with the
            // default.
            if (highlightProperty is ColorInfo)
            {
                info = highlightProperty as ColorInfo;
                if (info == null)
                    return;
            }
            else
            {
                // Writing the default back means each later update reads the stored yellow instead
                // of building a new one.
                info = new ColorInfo(System.Windows.Media.Color.FromRgb(255, 255, 0));
                HslApp.Instance.AppProperty.SetProperty(HslDef.HslFrameProperty.HSL_PROPERTY_TEXT_HIGHLIGHT, info);
            }
            if (button != null)
                button.ColorInfo = info;
        }
    }
}
